/*
 * Shows the saved high score in this object's TextMesh and sets the shared tilt flag from the
 * saved Tilt value.
 */
using System;
using UnityEngine;

[Serializable]
public class prefs_read_high_score : MonoBehaviour
{
    public void Start()
    {
        PlayerPrefs.GetInt("HighScore", 0);
        (this.GetComponent(typeof(TextMesh)) as TextMesh).text = PlayerPrefs.GetInt("HighScore", 0).ToString("F0");
        // A missing Tilt reads as 0, which means tilt on; any other value leaves the flag
        // unchanged.
        if (PlayerPrefs.GetInt("Tilt", 0) == 0)
            behavior_player.UseTiltControls = true;
        if (PlayerPrefs.GetInt("Tilt", 0) != 1)
            return;
        behavior_player.UseTiltControls = false;
    }
}
