/*
 * Enables one of two option objects by the saved Tilt value: object 1 for 0 or no value, object 2
 * for 1.
 */
using System;
using UnityEngine;

[Serializable]
public class prefs_read_options : MonoBehaviour
{
    public GameObject enableObject1;
    public GameObject enableObject2;

    public void Start()
    {
        if (PlayerPrefs.GetInt("Tilt", 0) == 0)
            this.enableObject1.SetActive(true);
        if (PlayerPrefs.GetInt("Tilt", 0) != 1)
            return;
        this.enableObject2.SetActive(true);
    }
}
