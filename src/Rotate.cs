/*
 * Spins the object at speed degrees per second on each axis, starting from a random fraction of
 * one second's turn.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
    public Vector3 speed;

    /// <summary>
    /// The random starting offset keeps several copies from turning in step.
    /// </summary>
    public void Start() => this.transform.Rotate(this.speed * UnityEngine.Random.Range(0.0f, 1f));

    public void Update() => this.transform.Rotate(this.speed * Time.deltaTime);
}
