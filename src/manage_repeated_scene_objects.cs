/*
 * Moves an object at a steady speed, spawns a replacement at fixed coordinates after one delay,
 * and destroys itself after another. A spawned copy that carries this component repeats the cycle.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class manage_repeated_scene_objects : MonoBehaviour
{
	public int objectSpeed;
	public bool UseReplacementObject = true;
	public float CreateNewObject;
	public GameObject NewRepeatedObject;
	public float xCoordinate;
	public float yCoordinate;
	public float zCoordinate;
	public float xDirection;
	public float yDirection;
	public float zDirection;
	public float DestroyOldObject;

	public void Start()
	{
		this.StartCoroutine(this.ObjectCreate());
		this.StartCoroutine(this.ObjectDestroy());
	}

	/// <summary>
	/// At speed 10 along (0,0,-1), the object travels 40 units before a 4-second CreateNewObject
	/// fires.
	/// </summary>
	public void Update() => this.transform.Translate(new Vector3(this.xDirection, this.yDirection, this.zDirection) * Time.deltaTime * this.objectSpeed);

	public IEnumerator ObjectCreate()
	{
		yield return new WaitForSeconds(this.CreateNewObject);
		if (this.UseReplacementObject)
			UnityEngine.Object.Instantiate(this.NewRepeatedObject, new Vector3(this.xCoordinate, this.yCoordinate, this.zCoordinate), this.transform.rotation);
	}

	public IEnumerator ObjectDestroy()
	{
		yield return new WaitForSeconds(this.DestroyOldObject);
		UnityEngine.Object.DestroyObject(this.gameObject);
	}
}
