/*
 * Overwrites the shared timing counter with SetTiming when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeSet : MonoBehaviour
{
	public int SetTiming = 1;

	public void Start() => TimeInit.timing = this.SetTiming;
}
