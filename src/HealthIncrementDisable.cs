/*
 * Adds HealthAmount to the shared health each time this component or its object is disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthIncrementDisable : MonoBehaviour
{
    public int HealthAmount = 1;

    public void OnDisable() => HealthInit.health += HealthAmount;
}
