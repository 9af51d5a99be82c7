/*
 * Instantiates musicObject at this position unless an object named Music(Clone) already exists.
 */
using System;
using UnityEngine;

[Serializable]
public class music_start : MonoBehaviour
{
    public GameObject musicObject;

    public void Start()
    {
        if (GameObject.Find("Music(Clone)"))
            return;
        UnityEngine.Object.Instantiate(this.musicObject, this.transform.position, this.transform.rotation);
    }
}
