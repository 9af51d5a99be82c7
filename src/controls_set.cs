/*
 * Applies the inspector tilt choice to the shared flag and saves it under Tilt, storing 0 for tilt
 * on and 1 for tilt off, the same encoding the prefs readers use.
 */
using System;
using UnityEngine;

[Serializable]
public class controls_set : MonoBehaviour
{
    public bool enableTilt = true;
    public int saveEnableTilt = 1;

    public void Start()
    {
        if (this.enableTilt)
        {
            behavior_player.UseTiltControls = true;
            this.saveEnableTilt = 0;
            PlayerPrefs.SetInt("Tilt", this.saveEnableTilt);
            PlayerPrefs.Save();
        }
        // The second check mirrors the first, so exactly one branch sets and saves the value.
        if (this.enableTilt)
            return;
        behavior_player.UseTiltControls = false;
        this.saveEnableTilt = 1;
        PlayerPrefs.SetInt("Tilt", this.saveEnableTilt);
        PlayerPrefs.Save();
    }
}
