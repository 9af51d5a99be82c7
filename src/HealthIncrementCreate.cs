/*
 * Adds HealthAmount to the shared health once when the object starts; a negative amount subtracts.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthIncrementCreate : MonoBehaviour
{
    public int HealthAmount = 1;

    public void Start() => HealthInit.health += HealthAmount;
}
