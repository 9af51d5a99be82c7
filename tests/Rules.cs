/*
 * Exercises the game's behaviour scripts through the Scene helpers and the Engine driver. Each
 * test builds a few objects and advances simulated time with Engine.Frame or Engine.Run. It feeds
 * input through Press, Lift, Hold and Release, then asserts on positions, active flags, sounds,
 * saved values and static fields such as HealthInit.health and TimeInit.timing. The Scene
 * constructor resets that shared static state, so every test starts from health 0, timing 0, tilt
 * on and a fresh preferences file.
 */
using System;
using UnityEngine;
using Xunit;

public class Rules : Scene
{
    [Fact]
    public void TouchButtonsAndArrowKeys_MoveThePlayerOnlyWhileItExists()
    {
        // Scene turns tilt on for every test, so it is switched off here, where the touch buttons
        // and arrow keys drive the car.
        behavior_player.UseTiltControls = false;
        var player = Player();
        Engine.Press(GameObject.Find("LeftButton"));
        Engine.Run(1f);
        Engine.Lift(GameObject.Find("LeftButton"));
        // One second on the left button gives x = 5, and 0.4 s of the right key brings it back to
        // 3: both inputs move the car at 5 units a second, in opposite directions.
        Assert.Equal(5f, player.transform.position.x, 3);
        Engine.Hold("right");
        Engine.Run(0.4f);
        Engine.Release("right");
        Assert.Equal(3f, player.transform.position.x, 3);
        // After the rename, no object can be found by the name Player, and the test expects the
        // arrow keys to stop moving the car.
        player.gameObject.name = "Wreck";
        Engine.Hold("left");
        Engine.Run(0.4f);
        Assert.Equal(3f, player.transform.position.x, 3);
    }

    [Fact]
    public void TouchControlsOverride_KeepsTheTouchControlsAndTurnsTiltOff()
    {
        var player = Player();
        // Only one frame passes after the override is set. The touch-control parent built by
        // Scene.Player, which holds both buttons, must still be active and the static tilt flag
        // must be cleared.
        player.TouchControlsOverride = true;
        Engine.Frame();
        Assert.True(player.DeactivateTouchControls.activeInHierarchy);
        Assert.False(behavior_player.UseTiltControls);
    }

    [Fact]
    public void Enemy_DrivesSoundsThenLeavesItsEffectAndSoundAndGoes()
    {
        // The next test leaves out this object, and its different outcome comes from that alone.
        Make("Player");
        var enemy = Enemy();
        Engine.Run(1.1f);
        // 1.1 s giving x = 5.5 means the truck moves at 5 units a second along x while its sound
        // plays.
        Assert.Equal(5.5f, enemy.transform.position.x, 3);
        Assert.True(enemy.enemySound.isPlaying);
        Engine.Run(3f);
        Assert.Null(GameObject.Find("Truck"));
        Assert.Equal(20.1f, GameObject.Find("Smash(Clone)").transform.position.x, 3);
        Assert.NotNull(GameObject.Find("Crash(Clone)"));
        // Scene.Effect gives each effect prefab a one-second destroy_self, so 1.1 s more is enough
        // for the Smash clone to be gone.
        Engine.Run(1.1f);
        Assert.Null(GameObject.Find("Smash(Clone)"));
    }

    [Fact]
    public void Enemy_LeavesNoSoundOnceThePlayerIsGone()
    {
        // No Player object exists in this test, so destroying the truck must not leave a Crash
        // clone.
        var enemy = Enemy();
        Engine.Frame();
        GameObject.Destroy(enemy.gameObject);
        Engine.Frame();
        Assert.Null(GameObject.Find("Crash(Clone)"));
    }

    [Fact]
    public void Enemy_KeepsOneRandomDirectionAndATerminateBarrierDisablesIt()
    {
        var enemy = Enemy();
        enemy.enemyDown = false;
        enemy.enemyRandomDirection = true;
        // The body and collider let the truck touch the barrierTerminate object placed at the same
        // origin.
        enemy.gameObject.AddComponent<Rigidbody>();
        enemy.gameObject.AddComponent<BoxCollider>();
        Make("End", "barrierTerminate").AddComponent<BoxCollider>();
        Engine.Frame();
        // Exactly one of the three direction flags must be true once the random direction has been
        // picked.
        Assert.Single(new[] { enemy.enemyDown, enemy.enemyLeft, enemy.enemyRight }, d => d);
        Assert.False(enemy.gameObject.activeInHierarchy);
    }

    [Fact]
    public void Smoke_ShowsUnder50AndHeavySmokeReplacesItUnder25()
    {
        var player = Player();
        // Health of exactly 50 must not show smoke. 49 shows it, and 24 swaps it for the heavy
        // smoke.
        HealthInit.health = 50f;
        Engine.Frame();
        Assert.False(player.damageParticle1.activeInHierarchy);
        HealthInit.health = 49f;
        Engine.Frame();
        Assert.True(player.damageParticle1.activeInHierarchy);
        HealthInit.health = 24f;
        Engine.Frame();
        Assert.True(player.damageParticle2.activeInHierarchy);
        Assert.False(player.damageParticle1.activeInHierarchy);
    }

    [Fact]
    public void Barrier_ShowsSparksAndScrapesOnlyWhileTouched()
    {
        var player = Player();
        HealthInit.health = 100f;
        // The wall's tag selects the left sparks. It sits at the origin, touching the player,
        // until it is moved to x = 5.
        var barrier = Make("Wall", "barrierLeft");
        barrier.AddComponent<BoxCollider>();
        Engine.Frame();
        Assert.True(player.barrierLeftParticle.activeInHierarchy);
        Assert.True(player.sideCollisionSound.isPlaying);
        barrier.transform.position = new Vector3(5f, 0f, 0f);
        Engine.Frame();
        Assert.False(player.barrierLeftParticle.activeInHierarchy);
        Assert.False(player.sideCollisionSound.isPlaying);
    }

    [Fact]
    public void HealthSetAndIncrements_ChangeHealthOnStartDisableAndDestroy()
    {
        var pickup = Make("Pickup");
        // Health is set to 10 at start, and the create increment adds 5, giving 15 after one
        // frame.
        pickup.AddComponent<HealthSet>().SetHealth = 10;
        pickup.AddComponent<HealthIncrementCreate>().HealthAmount = 5;
        pickup.AddComponent<HealthIncrementDisable>();
        pickup.AddComponent<HealthIncrementDestroy>();
        Engine.Frame();
        Assert.Equal(15f, HealthInit.health);
        // No frame runs before this assert, so the disable increment (+1, to 16) must take effect
        // as soon as the object is deactivated.
        pickup.SetActive(false);
        Assert.Equal(16f, HealthInit.health);
        // Destroy needs a frame before its +1 shows, taking health to 17.
        GameObject.Destroy(pickup);
        Engine.Frame();
        Assert.Equal(17f, HealthInit.health);
    }

    [Fact]
    public void HealthDraw_ShowsHealthWhiteAbove49AndRedBelow50()
    {
        var text = Make("HealthText").AddComponent<TextMesh>();
        var draw = text.gameObject.AddComponent<HealthDraw>();
        draw.healthColorWhite = Make("White").AddComponent<TextMesh>();
        draw.healthColorRed = Make("Red").AddComponent<TextMesh>();
        // Both colours start as transparent black, so each assert shows which text mesh was
        // written.
        draw.healthColorWhite.font.material.color = draw.healthColorRed.font.material.color = new Color(0f, 0f, 0f, 0f);
        HealthInit.health = 75.4f;
        Engine.Frame();
        // 75.4 is shown as "75", and only the white mesh changes while health is above 49.
        Assert.Equal("75", text.text);
        Assert.Equal(Color.white, draw.healthColorWhite.font.material.color);
        Assert.Equal(new Color(0f, 0f, 0f, 0f), draw.healthColorRed.font.material.color);
        HealthInit.health = 20f;
        Engine.Frame();
        Assert.Equal(Color.red, draw.healthColorRed.font.material.color);
    }

    [Fact]
    public void HealthInit_RemovesThePlayerBelowZeroToo()
    {
        MainCamera();
        Player();
        // Health below zero, and not only zero, must remove the Player object within one frame.
        Make("Health").AddComponent<HealthInit>().SetHealth = -1;
        Engine.Frame();
        Assert.Null(GameObject.Find("Player"));
    }

    [Fact]
    public void TimeIncrementTimer_CountsOnlyStrictlyBetweenItsLimitsWithAPlayer()
    {
        var timer = Make("Score").AddComponent<TimeIncrementTimer>();
        timer.LimitLow = 2;
        timer.LimitHigh = 5;
        var player = Make("Player");
        // With limits 2 and 5, timing 2 and timing 5 stay unchanged, while 4 becomes 5: only
        // values strictly between the limits are incremented.
        TimeInit.timing = 2;
        timer.Increment();
        Assert.Equal(2, TimeInit.timing);
        TimeInit.timing = 5;
        timer.Increment();
        Assert.Equal(5, TimeInit.timing);
        TimeInit.timing = 4;
        timer.Increment();
        Assert.Equal(5, TimeInit.timing);
        TimeInit.timing = 3;
        // Timing 3 is inside the limits, but the renamed player can't be found as Player, so it
        // stays 3.
        player.name = "Wreck";
        timer.Increment();
        Assert.Equal(3, TimeInit.timing);
    }

    [Fact]
    public void GameOver_KeepsABetterHighScore()
    {
        // Registers level 1 with an empty action, so a level load can be observed through
        // Engine.level.
        Engine.Level(1, () => { });
        MainCamera();
        Player();
        PlayerPrefs.SetInt("HighScore", 9);
        // A score of 7 below the stored 9 must leave HighScore at 9 after the player is destroyed.
        TimeInit.timing = 7;
        Engine.Frame();
        GameObject.Destroy(GameObject.Find("Player"));
        Engine.Frame();
        Assert.Equal(9, SavedInt("HighScore"));
    }

    [Fact]
    public void Quitting_SavesTheScoreWithoutEffectsOrLevelChange()
    {
        Engine.Level(1, () => { });
        MainCamera();
        Player();
        TimeInit.timing = 7;
        Engine.Frame();
        // After quitting, 1.1 s passes with no explosion or sound clones and no level load, yet
        // the score of 7 is saved.
        Engine.Quit();
        Engine.Run(1.1f);
        Assert.Equal(7, SavedInt("HighScore"));
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Assert.Null(GameObject.Find("Boom(Clone)"));
        Assert.Equal(-1, Engine.level);
    }

    [Fact]
    public void Levels_InstantLoadSkipsTheFade()
    {
        Engine.Level(1, () => { });
        var fade = MainCamera();
        // With instant load, a single frame is enough to reach level 1.
        fade.instantLoadLevel = true;
        fade.instantLoadLevelNumber = 1;
        Engine.Frame();
        Assert.Equal(1, Engine.level);
    }

    [Fact]
    public void Levels_DelayFadeOutWaitsBeforeTheFade()
    {
        Engine.Level(1, () => { });
        var fade = MainCamera();
        fade.delayFadeOut = true;
        fade.delayFadeTime = 1f;
        // Four seconds pass first, so only the delay started by the fadeOut message is measured.
        Engine.Run(4f);
        Camera.main.SendMessage("fadeOut");
        // With a 1 s delay, alpha is still 0 at 0.9 s and above 0 at 1.5 s. The 1 s load time from
        // Scene.MainCamera puts the load between 1.5 s and 2.1 s.
        Engine.Run(0.9f);
        Assert.Equal(0f, GUI.color.a);
        Engine.Run(0.6f);
        Assert.True(GUI.color.a > 0f);
        Assert.Equal(-1, Engine.level);
        Engine.Run(0.6f);
        Assert.Equal(1, Engine.level);
    }

    [Fact]
    public void MissingTilt_ReadsAsTilt()
    {
        // No Tilt key was saved, so reading the options must turn tilt back on and show the tilt
        // mark, not the touch mark.
        behavior_player.UseTiltControls = false;
        Make("HighScoreText").AddComponent<TextMesh>().gameObject.AddComponent<prefs_read_high_score>();
        var options = Make("Options").AddComponent<prefs_read_options>();
        options.enableObject1 = Hidden("TiltMark");
        options.enableObject2 = Hidden("TouchMark");
        Engine.Frame();
        Assert.True(behavior_player.UseTiltControls);
        Assert.True(options.enableObject1.activeInHierarchy);
        Assert.False(options.enableObject2.activeInHierarchy);
    }

    [Fact]
    public void DebugPrefsReset_ClearsEverySavedValue()
    {
        PlayerPrefs.SetInt("HighScore", 5);
        PlayerPrefs.SetInt("Tilt", 1);
        var reset = Make("Reset");
        reset.AddComponent<debug_prefs_reset>();
        // Lifting the touch on the reset object is what clears both saved keys.
        Engine.Lift(reset);
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("Tilt"));
    }

    [Fact]
    public void CarCamAround_OrbitsAndLooksAtItsTargetAndIdlesWithoutOne()
    {
        var camera = Make("Main Camera").AddComponent<CarCamAround>();
        // With no target, a second passes and the camera must neither move from the origin nor
        // advance its angle.
        Engine.Run(1f);
        Assert.Equal(Vector3.zero, camera.transform.position);
        Assert.Equal(0f, camera.rot);
        camera.target = Make("MenuCar").transform;
        Engine.Run(2f);
        Vector3 position = camera.transform.position;
        Vector3 forward = camera.transform.rotation * Vector3.forward;
        double distance = Math.Sqrt(position.x * position.x + position.y * position.y + position.z * position.z);
        // The target sits at the origin, so a forward vector pointing straight back along the
        // position gives a normalised dot product of -1. rot = 2 after 2 s means the angle grows 1
        // per second.
        Assert.Equal(-1.0, (forward.x * position.x + forward.y * position.y + forward.z * position.z) / distance, 3);
        Assert.Equal(2f, camera.rot, 3);
    }

    [Fact]
    public void ScrollAndRotate_RunTheMaterialTimerBackwardsWhenFlippedAndSpin()
    {
        var road = Make("Road");
        var renderer = road.AddComponent<Renderer>();
        var scroll = road.AddComponent<SetScrollSpeed>();
        scroll.speed = 2f;
        scroll.flipDirection = true;
        road.AddComponent<Rotate>().speed = new Vector3(0f, 90f, 0f);
        Engine.Run(1f);
        // Speed 2 with the flip set drives the material's _EnvTimer to -2 after one second.
        Assert.Equal(-2f, renderer.material.GetFloat("_EnvTimer"), 3);
        Vector3 forward = road.transform.rotation * Vector3.forward;
        // At 90 degrees a second about y, the heading from atan2(x, z) after one second must fall
        // between 90 and 180 degrees.
        Assert.InRange(Math.Atan2(forward.x, forward.z) * 180 / Math.PI, 90.0, 180.0);
    }
}
