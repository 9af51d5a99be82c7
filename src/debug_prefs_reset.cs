/*
 * Clears all saved preferences on click, then prints Tilt and HighScore, which now read 0.
 */
using System;
using UnityEngine;

[Serializable]
public class debug_prefs_reset : MonoBehaviour
{
    public void OnMouseUp()
    {
        PlayerPrefs.DeleteAll();
        MonoBehaviour.print(PlayerPrefs.GetInt("Tilt"));
        MonoBehaviour.print(PlayerPrefs.GetInt("HighScore"));
    }
}
