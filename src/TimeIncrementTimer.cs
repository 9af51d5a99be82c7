/*
 * Raises the shared timing counter by IncrementAmount every timer seconds, but only while a Player
 * object exists and the counter lies strictly between the two limits.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeIncrementTimer : MonoBehaviour
{
	public float timer;
	public int IncrementAmount = 1;
	public int LimitLow;
	public int LimitHigh = 60;

	/// <summary>
	/// The first call comes after timer seconds, then one every timer seconds.
	/// </summary>
	public void Start() => this.InvokeRepeating("Increment", this.timer, this.timer);

	public void Increment()
	{
		// With limits 0 and 60, timing 59 steps to 60 and then stops, and timing 0 never moves.
		if (TimeInit.timing <= this.LimitLow || TimeInit.timing >= this.LimitHigh || !GameObject.Find("Player"))
			return;
		TimeInit.timing += this.IncrementAmount;
	}
}
