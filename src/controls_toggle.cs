/*
 * When the mouse is released over this object's collider, shows toggleEnable and hides
 * toggleDisable.
 */
using System;
using UnityEngine;

[Serializable]
public class controls_toggle : MonoBehaviour
{
    public GameObject toggleEnable;
    public GameObject toggleDisable;

    public void OnMouseUp()
    {
        this.toggleEnable.SetActive(true);
        this.toggleDisable.SetActive(false);
    }
}
