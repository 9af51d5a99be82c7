/*
 * Moves a camera in a steady circle around a target, keeping it a fixed distance away near a set
 * height and aiming it at the target's ground point.
 */
using System;
using UnityEngine;

[Serializable]
public class CarCamAround : MonoBehaviour
{
	private float distance = 5f;
	private float heightDamping = 2f;
	public Transform target;
	private float rotationDamping = 3f;
	private Vector3 lastPos = Vector3.zero;
	private Vector3 currentVelocity = Vector3.zero;
	private float wantedRotationAngle;
	public float rot;

	public void LateUpdate()
	{
		if (target == null)
			return;
		// The orbit angle falls by 30 degrees per second from -45, so after 2 seconds rot is 2 and
		// the yaw is -105 degrees.
		rot += Time.deltaTime;
		wantedRotationAngle = (float) (-45.0 - (double) rot * 30.0);
		float height = transform.position.y;
		// Eases the height toward 1.25 at heightDamping times frame time, so it settles instead of
		// jumping.
		height = Mathf.Lerp(height, 1.25f, heightDamping * Time.deltaTime);
		Quaternion rotation = Quaternion.Euler(0.0f, wantedRotationAngle, 0.0f);
		Vector3 wantedPosition = target.position - rotation * Vector3.forward * distance;
		wantedPosition.y = height;
		// The factor deltaTime*10 closes about a sixth of the remaining gap per frame at 60 fps.
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * 10f);
		Vector3 worldPosition = target.position;
		// Aims at the target's point on y=0, so the camera looks down at it.
		worldPosition.y = 0.0f;
		transform.LookAt(worldPosition);
	}
}
