/*
 * Controls the player car: tilt steering, damage effects tied to the shared health, collision
 * sounds, barrier sparks and end-of-run scoring. Health drains while the car touches enemies, and
 * HealthInit destroys the object named Player once health reaches zero or below. OnDestroy then
 * saves the timing counter as the final score and updates the stored high score. Unless the app is
 * quitting, it also starts the fade to the death level.
 */
using System;
using UnityEngine;

[Serializable]
public class behavior_player : MonoBehaviour
{
	public float HealthDecreaseAmount = 0.5f;
	[NonSerialized]
	public static bool UseTiltControls = true;
	[NonSerialized]
	public static int finalScore = 1;
	public AudioSource carCollisionSound;
	public AudioSource sideCollisionSound;
	public GameObject particleDestroy;
	public GameObject soundDestroyObject;
	public GameObject particle1ActiveCheck;
	public GameObject damageParticle1;
	public GameObject particle2ActiveCheck;
	public GameObject damageParticle2;
	public GameObject barrierLeftParticle;
	public GameObject barrierRightParticle;
	public GameObject DeactivateTouchControls;
	public bool TouchControlsOverride;
	[NonSerialized]
	public static bool GameShuttingDown;
	public int LoadLevelNumberOnDeath;

	public void Start()
	{
		// Touch controls are hidden only when tilt is on and there is no override, and an override
		// also turns the shared tilt flag off.
		if (behavior_player.UseTiltControls && !this.TouchControlsOverride)
			this.DeactivateTouchControls.SetActiveRecursively(false);
		if (!this.TouchControlsOverride)
			return;
		behavior_player.UseTiltControls = false;
	}

	public void Update()
	{
		if (behavior_player.UseTiltControls)
			this.transform.Translate(-Input.acceleration.x, 0.0f, 0.0f);
		// Below 50 health the first damage effect turns on, and below 25 the second replaces it;
		// at 20, effect 2 is on and effect 1 is off.
		if (!this.particle1ActiveCheck.activeInHierarchy && (HealthInit.health < 50f && !this.particle2ActiveCheck.activeInHierarchy))
			this.damageParticle1.SetActive(true);
		if (this.particle2ActiveCheck.activeInHierarchy || HealthInit.health >= 25f)
			return;
		this.damageParticle2.SetActive(true);
		this.damageParticle1.SetActive(false);
	}

	public void OnCollisionStay(Collision collision)
	{
		// This runs on every physics step of contact, so at 0.5 per call health drops 0.5 each
		// step until it reaches zero or below.
		if (!(collision.gameObject.tag == "Enemy") || HealthInit.health <= 0.0f)
			return;
		HealthInit.health -= this.HealthDecreaseAmount;
	}

	public void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Enemy")
			this.carCollisionSound.Play();
		// Barrier effects are skipped once health is 0 or below.
		if (collision.gameObject.tag == "barrierLeft" && HealthInit.health > 0.0f)
		{
			this.barrierLeftParticle.SetActiveRecursively(true);
			this.sideCollisionSound.Play();
		}
		if (!(collision.gameObject.tag == "barrierRight") || HealthInit.health <= 0.0f)
			return;
		this.barrierRightParticle.SetActiveRecursively(true);
		this.sideCollisionSound.Play();
	}

	public void OnCollisionExit(Collision collision)
	{
		if (collision.gameObject.tag == "barrierLeft" && HealthInit.health > 0.0f)
		{
			this.barrierLeftParticle.SetActiveRecursively(false);
			this.sideCollisionSound.Stop();
		}
		if (!(collision.gameObject.tag == "barrierRight") || HealthInit.health <= 0.0f)
			return;
		this.barrierRightParticle.SetActiveRecursively(false);
		this.sideCollisionSound.Stop();
	}

	public void OnDestroy()
	{
		if (!behavior_player.GameShuttingDown)
		{
			UnityEngine.Object.Instantiate(this.particleDestroy, this.transform.position, this.transform.rotation);
			// load_level_fade reads this static when its fadeOut runs; the message goes to the
			// components on the main camera.
			load_level_fade.levelToLoad = this.LoadLevelNumberOnDeath;
			Camera.main.SendMessage("fadeOut");
		}
		behavior_player.finalScore = TimeInit.timing;
		// A missing HighScore reads as 0, so any positive first score gets saved.
		if (behavior_player.finalScore > PlayerPrefs.GetInt("HighScore", 0))
			PlayerPrefs.SetInt("HighScore", behavior_player.finalScore);
		PlayerPrefs.Save();
		if (behavior_player.GameShuttingDown)
			return;
		UnityEngine.Object.Instantiate(this.soundDestroyObject, this.gameObject.transform.position, this.gameObject.transform.rotation);
	}

	public void OnApplicationQuit() => behavior_player.GameShuttingDown = true;
}
