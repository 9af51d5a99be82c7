/*
 * Tests the game scripts against the stub engine. Each test builds a few objects with helpers
 * inherited from Scene, then drives time with Engine.Run or Engine.Frame at 0.02 s a frame, or
 * sends a click with Engine.Lift. It then checks positions, texts, saved PlayerPrefs values, the
 * scripts' static fields or Engine.level. Components added during a test wait until the next Frame
 * for Awake and Start, so most checks come after at least one frame.
 */
using System;
using UnityEngine;
using Xunit;

public class Jobs : Scene
{
    [Fact]
    public void Steer_TiltMovesThePlayerAndHidesTheTouchControls()
    {
        var player = Player();
        Input.acceleration = new Vector3(0.25f, 0f, 0f);
        // 0.1 s is five frames.
        Engine.Run(0.1f);
        Assert.Equal(-1.25f, player.transform.position.x, 3);
        // Find skips inactive objects as well as removed ones, so this passes however the touch
        // controls are hidden.
        Assert.Null(GameObject.Find("LeftButton"));
    }

    [Fact]
    public void Traffic_SpawnsOneOfItsEnemiesWithThatEnemysRotation()
    {
        var traffic = Make("Traffic").AddComponent<spawn_enemy>();
        traffic.enemy1 = Engine.Prefab("Car");
        traffic.enemy2 = Engine.Prefab("Truck");
        traffic.enemy3 = Engine.Prefab("Van");
        traffic.enemy1yRotation = 10;
        traffic.enemy2yRotation = 20;
        traffic.enemy3yRotation = 30;
        traffic.timeInterval = 2f;
        // 2.9 s is 145 frames with no copy yet. The next 0.2 s (10 frames) must make exactly one,
        // so the first spawn falls between 2.9 s and 3.1 s.
        Engine.Run(2.9f);
        Assert.DoesNotContain(Engine.objects, g => g.name.EndsWith("(Clone)"));
        Engine.Run(0.2f);
        var enemy = Assert.Single(Engine.objects, g => g.name.EndsWith("(Clone)"));
        Vector3 forward = enemy.transform.rotation * Vector3.forward;
        int yaw = 10 + 10 * Array.IndexOf(new[] { "Car(Clone)", "Truck(Clone)", "Van(Clone)" }, enemy.name);
        // atan2 of the copy's forward x over z gives its yaw in degrees. The expected yaw comes
        // from the copy's name (10 for Car, 20 for Truck, 30 for Van) and is checked to one
        // decimal place.
        Assert.Equal(yaw, Math.Atan2(forward.x, forward.z) * 180 / Math.PI, 1);
    }

    [Fact]
    public void Damage_AnEnemyTouchingThePlayerDrainsHealthEachStep()
    {
        var player = Player();
        Make("Health").AddComponent<HealthInit>().SetHealth = 100;
        Make("Truck", "Enemy").AddComponent<BoxCollider>();
        Engine.Run(0.2f);
        Assert.Equal(95.5f, HealthInit.health);
        Assert.True(player.carCollisionSound.isPlaying);
    }

    [Fact]
    public void Score_CountsEachTimerPeriodWhileThePlayerExists()
    {
        Make("Player");
        var score = Make("Score");
        score.AddComponent<TimeInit>().SetTiming = 1;
        score.AddComponent<TimeIncrementTimer>().timer = 1f;
        var text = score.AddComponent<TextMesh>();
        score.AddComponent<TimeDraw>();
        Engine.Run(3.1f);
        // 3.1 s holds three whole 1-second periods, and the expected text is one more than that.
        Assert.Equal("4", text.text);
    }

    [Fact]
    public void GameOver_RemovesThePlayerSavesTheHighScoreAndFadesToItsLevel()
    {
        // Level 3 needs a builder, even an empty one, because Load indexes the level table and a
        // missing number would throw.
        Engine.Level(3, () => { });
        MainCamera();
        Player().LoadLevelNumberOnDeath = 3;
        Make("Health").AddComponent<HealthInit>();
        PlayerPrefs.SetInt("HighScore", 5);
        TimeInit.timing = 7;
        Engine.Frame();
        Assert.Null(GameObject.Find("Player"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.NotNull(GameObject.Find("Boom(Clone)"));
        Assert.Equal(7, SavedInt("HighScore"));
        Engine.Run(1.1f);
        Assert.Equal(3, Engine.level);
    }

    [Fact]
    public void Levels_AButtonFadesOutAndLoadsItsLevel()
    {
        Engine.Level(2, () => Make("Road"));
        MainCamera();
        var button = Make("Play");
        var click = button.AddComponent<AudioSource>();
        button.AddComponent<ui_button_commands>().LoadLevelNumber = 2;
        Engine.Run(1f);
        Assert.Equal(0.7f, GUI.color.a, 3);
        // Lift alone sends OnMouseUp and OnMouseExit; no Press comes first.
        Engine.Lift(button);
        Assert.True(click.isPlaying);
        Engine.Run(0.5f);
        Assert.Equal(0.85f, GUI.color.a, 3);
        Engine.Run(0.6f);
        // The load happens at the end of a Frame once Application.LoadLevel has set Engine.next;
        // then the level's builder makes Road.
        Assert.Equal(2, Engine.level);
        Assert.NotNull(GameObject.Find("Road"));
    }

    [Fact]
    public void Menu_ShowsTheSavedHighScoreAndSetsTheSavedControls()
    {
        PlayerPrefs.SetInt("HighScore", 42);
        PlayerPrefs.SetInt("Tilt", 1);
        var text = Make("HighScoreText").AddComponent<TextMesh>();
        text.gameObject.AddComponent<prefs_read_high_score>();
        Engine.Frame();
        Assert.Equal("42", text.text);
        Assert.False(behavior_player.UseTiltControls);
    }

    [Fact]
    public void Options_PickingTouchSavesItAndTheOptionsShowIt()
    {
        var tilt = Make("TiltOn");
        tilt.AddComponent<controls_set>();
        var touch = Hidden("TouchOn");
        touch.AddComponent<controls_set>().enableTilt = false;
        var button = Make("TouchButton").AddComponent<controls_toggle>();
        button.toggleEnable = touch;
        button.toggleDisable = tilt;
        Engine.Frame();
        Engine.Lift(button.gameObject);
        Engine.Frame();
        Assert.False(tilt.activeInHierarchy);
        Assert.Equal(1, SavedInt("Tilt"));
        Assert.False(behavior_player.UseTiltControls);
        var options = Make("Options").AddComponent<prefs_read_options>();
        options.enableObject1 = Hidden("TiltMark");
        options.enableObject2 = Hidden("TouchMark");
        // Options is added after the earlier frames, so its Awake and Start only run in this
        // Frame.
        Engine.Frame();
        Assert.False(options.enableObject1.activeInHierarchy);
        Assert.True(options.enableObject2.activeInHierarchy);
    }

    [Fact]
    public void Scenery_ARoadPieceMovesSpawnsItsReplacementAndGoes()
    {
        var piece = Make("Road").AddComponent<manage_repeated_scene_objects>();
        piece.objectSpeed = 5;
        piece.zDirection = 1f;
        piece.CreateNewObject = 1f;
        piece.DestroyOldObject = 2f;
        piece.NewRepeatedObject = Engine.Prefab("Road");
        piece.zCoordinate = -20f;
        Engine.Run(1.1f);
        // 5.5 is objectSpeed 5 times the 1.1 s run, along +z.
        Assert.Equal(5.5f, piece.transform.position.z, 3);
        Assert.Equal(-20f, GameObject.Find("Road(Clone)").transform.position.z);
        Engine.Run(1f);
        Assert.Null(GameObject.Find("Road"));
    }

    [Fact]
    public void Music_StartsOnceLastsThroughLoadsAndLoops()
    {
        var music = Engine.Prefab("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<music_control>();
        music.AddComponent<dont_destroy_on_load>();
        Engine.Level(1, () => Make("MusicStart").AddComponent<music_start>().musicObject = music);
        Engine.Load(1);
        Engine.Run(0.1f);
        // Loading level 1 again rebuilds MusicStart, yet exactly one Music(Clone) must remain
        // afterwards.
        Engine.Load(1);
        Engine.Run(0.1f);
        var clone = Assert.Single(Engine.objects, g => g.name == "Music(Clone)");
        clone.GetComponent<AudioSource>().Stop();
        Engine.Frame();
        Assert.True(clone.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Ad_InitialisesTheSdkAndShowsAnInterstitial()
    {
        Make("Ads").AddComponent<AdsManager>();
        Engine.Frame();
        // The stub counts an interstitial only after InitializeSdk, so 1 shows both calls happened
        // in that order.
        Assert.Equal(1, AppLovin.interstitialsShown);
    }
}
