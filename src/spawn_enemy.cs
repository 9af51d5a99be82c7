/*
 * After startDelay seconds, starts a loop that spawns one of three enemy prefabs, chosen at
 * random, at this object's position every timeInterval seconds. The loop has no exit and runs
 * until its coroutine is stopped along with the object or component.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class spawn_enemy : MonoBehaviour
{
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public float startDelay = 1f;
	public float timeInterval = 5f;
	public object randomEnemy;
	public int enemy1xRotation;
	public int enemy1yRotation;
	public int enemy1zRotation;
	public int enemy2xRotation;
	public int enemy2yRotation;
	public int enemy2zRotation;
	public int enemy3xRotation;
	public int enemy3yRotation;
	public int enemy3zRotation;

	public IEnumerator Start()
	{
		// The first spawn comes at startDelay plus timeInterval, so with the defaults that is 1 +
		// 5 = 6 seconds.
		yield return new WaitForSeconds(this.startDelay);
		this.StartCoroutine(this.SpawnEnemy());
	}

	public IEnumerator SpawnEnemy()
	{
		while (true)
		{
			yield return new WaitForSeconds(this.timeInterval);
			// The upper bound is excluded, so this gives 1 to 3; the result is stored as a boxed
			// int, and Equals compares it with each int literal.
			this.randomEnemy = UnityEngine.Random.Range(1, 4);
			if (this.randomEnemy.Equals(1))
			{
				// Each enemy type uses its own inspector rotation.
				UnityEngine.Object.Instantiate(this.enemy1, this.transform.position, Quaternion.Euler(new Vector3(this.enemy1xRotation, this.enemy1yRotation, this.enemy1zRotation)));
			}
			if (this.randomEnemy.Equals(2))
			{
				UnityEngine.Object.Instantiate(this.enemy2, this.transform.position, Quaternion.Euler(new Vector3(this.enemy2xRotation, this.enemy2yRotation, this.enemy2zRotation)));
			}
			if (this.randomEnemy.Equals(3))
			{
				UnityEngine.Object.Instantiate(this.enemy3, this.transform.position, Quaternion.Euler(new Vector3(this.enemy3xRotation, this.enemy3yRotation, this.enemy3zRotation)));
			}
		}
	}
}
