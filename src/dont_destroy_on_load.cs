/*
 * Keeps this object alive across scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class dont_destroy_on_load : MonoBehaviour
{
    public void Awake() => GameObject.DontDestroyOnLoad(this.transform.gameObject);
}
