/*
 * Restarts the attached AudioSource whenever it stops, so the track keeps repeating.
 */
using System;
using UnityEngine;

[Serializable]
public class music_control : MonoBehaviour
{
    public void Update()
    {
        if (this.audio.isPlaying)
            return;
        this.audio.Play();
    }
}
