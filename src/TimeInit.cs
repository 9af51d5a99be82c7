/*
 * Holds the shared static timing counter and seeds it from SetTiming when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeInit : MonoBehaviour
{
    [NonSerialized]
    public static int timing;
    public int SetTiming;

    public void Start() => TimeInit.timing = SetTiming;
}
