/*
 * Adds HealthAmount to the shared health when the object is destroyed; a negative amount
 * subtracts.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthIncrementDestroy : MonoBehaviour
{
    public int HealthAmount = 1;

    public void OnDestroy() => HealthInit.health += HealthAmount;
}
