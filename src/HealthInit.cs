/*
 * Holds the game-wide health value, seeds it from the inspector at start, and removes the object
 * named Player once health reaches zero or below.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthInit : MonoBehaviour
{
    /// <summary>
    /// Being static, this is one value that every script reads and writes, and NonSerialized keeps
    /// it out of scene data.
    /// </summary>
    [NonSerialized]
    public static float health;
    public int SetHealth;

    public void Start() => HealthInit.health = SetHealth;

    public void Update()
    {
        // Together, the two checks destroy Player at any health of 0 or less; at -0.5, the second
        // check does it.
        if (HealthInit.health == 0.0f && GameObject.Find("Player"))
            GameObject.Destroy(GameObject.Find("Player"));
        if (HealthInit.health >= 0.0f || !GameObject.Find("Player"))
            return;
        GameObject.Destroy(GameObject.Find("Player"));
    }
}
