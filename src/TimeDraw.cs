/*
 * Copies the shared timing counter into this object's TextMesh every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeDraw : MonoBehaviour
{
    public void Update() => (this.GetComponent(typeof (TextMesh)) as TextMesh).text = TimeInit.timing.ToString();
}
