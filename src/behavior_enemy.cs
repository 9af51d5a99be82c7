/*
 * Moves a spawned enemy along one of three lanes, plays its sound after a delay, and removes it
 * with a burst effect after a fixed lifetime. Start fixes a single direction, and Update moves the
 * enemy in local space while keeping a static flag set to whether the Player object exists.
 * OnDestroy reads that flag, plus a static quit flag, to decide whether to spawn a destruction
 * sound object. Touching a barrierTerminate object deactivates the enemy instead of destroying it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class behavior_enemy : MonoBehaviour
{
	public bool enemyRandomDirection;
	private int SetRandomDirection;
	public bool enemyDown;
	public bool enemyLeft;
	public bool enemyRight;
	public int enemySpeed = 5;
	private bool enemyTerminate;
	public int enemyTimeDestroy = 4;
	public GameObject particleDestroy;
	public GameObject particleSpawnPoint;
	public bool ifNeededReverse;
	public AudioSource enemySound;
	public float playEnemySoundSeconds = 1f;
	public GameObject soundDestroyObject;
	[NonSerialized]
	public static bool GameShuttingDown;
	[NonSerialized]
	public static bool StopLoadingNewSounds;

	public IEnumerator Start()
	{
		if (this.enemyRandomDirection)
		{
			// With int bounds the upper end is excluded, so this picks 1, 2 or 3.
			this.SetRandomDirection = UnityEngine.Random.Range(1, 4);
			if (this.SetRandomDirection == 1)
				this.enemyDown = true;
			if (this.SetRandomDirection == 2)
				this.enemyLeft = true;
			if (this.SetRandomDirection == 3)
				this.enemyRight = true;
		}
		// Down wins over left, and left over right: with enemyDown preset and a random pick of 3,
		// only enemyDown stays set.
		if (this.enemyDown)
		{
			this.enemyLeft = false;
			this.enemyRight = false;
		}
		if (this.enemyLeft)
		{
			this.enemyDown = false;
			this.enemyRight = false;
		}
		if (this.enemyRight)
		{
			this.enemyLeft = false;
			this.enemyDown = false;
		}
		this.enemyTerminate = false;
		this.StartCoroutine(this.EnemyTimeOut());
		// The lifetime countdown starts before this sound delay, so the two run side by side.
		yield return new WaitForSeconds(this.playEnemySoundSeconds);
		this.enemySound.Play();
	}

	public void Update()
	{
		// Movement uses local axes, and ifNeededReverse flips the vector; at speed 5, a down enemy
		// moves 5 units per second along x.
		if (this.enemyDown && !this.ifNeededReverse)
			this.transform.Translate(new Vector3(1f, 0.0f, 0.0f) * Time.deltaTime * this.enemySpeed);
		if (this.enemyDown && this.ifNeededReverse)
			this.transform.Translate(new Vector3(-1f, 0.0f, 0.0f) * Time.deltaTime * this.enemySpeed);
		if (this.enemyLeft && !this.ifNeededReverse)
			this.transform.Translate(new Vector3(1f, 0.0f, -0.3f) * Time.deltaTime * this.enemySpeed);
		if (this.enemyLeft && this.ifNeededReverse)
			this.transform.Translate(new Vector3(-1f, 0.0f, 0.3f) * Time.deltaTime * this.enemySpeed);
		if (this.enemyRight && !this.ifNeededReverse)
			this.transform.Translate(new Vector3(1f, 0.0f, 0.3f) * Time.deltaTime * this.enemySpeed);
		if (this.enemyRight && this.ifNeededReverse)
			this.transform.Translate(new Vector3(-1f, 0.0f, -0.3f) * Time.deltaTime * this.enemySpeed);
		if (this.enemyTerminate)
			GameObject.Destroy(this.gameObject);
		// The flag is recomputed every frame so that OnDestroy knows whether the Player still
		// exists.
		if (GameObject.Find("Player"))
			behavior_enemy.StopLoadingNewSounds = false;
		if (!GameObject.Find("Player"))
			behavior_enemy.StopLoadingNewSounds = true;
	}

	public void OnCollisionEnter(Collision collision)
	{
		if (!(collision.gameObject.tag == "barrierTerminate"))
			return;
		this.gameObject.SetActiveRecursively(false);
	}

	public IEnumerator EnemyTimeOut()
	{
		yield return new WaitForSeconds(this.enemyTimeDestroy);
		UnityEngine.Object.Instantiate(this.particleDestroy, this.particleSpawnPoint.transform.position, this.particleSpawnPoint.transform.rotation);
		UnityEngine.Object.DestroyObject(this.gameObject);
	}

	public void OnDestroy()
	{
		// OnApplicationQuit runs before objects are destroyed on quit, so the quit flag blocks
		// spawns during teardown, and losing the Player blocks them too.
		if (behavior_enemy.GameShuttingDown || this.enemyTerminate || behavior_enemy.StopLoadingNewSounds)
			return;
		UnityEngine.Object.Instantiate(this.soundDestroyObject, this.particleSpawnPoint.transform.position, this.particleSpawnPoint.transform.rotation);
	}

	public void OnApplicationQuit() => behavior_enemy.GameShuttingDown = true;
}
