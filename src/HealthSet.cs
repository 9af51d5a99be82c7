/*
 * Overwrites the shared health with SetHealth when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthSet : MonoBehaviour
{
    public int SetHealth = 1;

    public void Start() => HealthInit.health = SetHealth;
}
