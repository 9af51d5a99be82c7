using System;
using UnityEngine;

[Serializable]
public class debug_prefs_reset : MonoBehaviour
{
    public void OnMouseUp()
    {
        // Clears all saved settings; reads afterward show the defaults.
        PlayerPrefs.DeleteAll();
        MonoBehaviour.print((object) PlayerPrefs.GetInt("Tilt"));
        MonoBehaviour.print((object) PlayerPrefs.GetInt("HighScore"));
    }
}
