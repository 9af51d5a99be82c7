/*
 * Adds up a time value, negated when flipDirection is set, and passes it each frame to the
 * material's _EnvTimer shader property.
 */
using System;
using UnityEngine;

[Serializable]
public class SetScrollSpeed : MonoBehaviour
{
	public bool flipDirection;
	public float speed;
	private float timer;

	public void Update()
	{
		// With speed 2, one second adds 2, or -2 when flipped.
		timer = this.flipDirection ? timer + Time.deltaTime * -speed : timer + Time.deltaTime * speed;
		this.renderer.material.SetFloat("_EnvTimer", timer);
	}
}
