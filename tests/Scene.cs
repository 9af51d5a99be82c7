/*
 * Base class for the tests: it resets the Engine and every static field the behaviour scripts
 * share, and gives each test its own temporary PlayerPrefs file, which Dispose deletes. The
 * helpers build objects by name, inactive objects, self-destroying effect prefabs, a tagged main
 * camera with a level fader, a fully wired player car with touch buttons, and a downward-moving
 * enemy truck. Test parallelisation is turned off because all tests share this static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test and undoes
    /// whatever the last one left in the statics.
    /// </summary>
    protected Scene()
    {
        Engine.Reset();
        PlayerPrefs.file = Path.GetTempFileName();
        HealthInit.health = 0f;
        TimeInit.timing = 0;
        load_level_fade.levelToLoad = 1;
        behavior_player.UseTiltControls = true;
        behavior_player.GameShuttingDown = false;
        behavior_enemy.GameShuttingDown = false;
        behavior_enemy.StopLoadingNewSounds = false;
        touch_move_left.left = false;
        touch_move_right.right = false;
        AppLovin.initialized = false;
        AppLovin.interstitialsShown = 0;
    }

    public void Dispose() => File.Delete(PlayerPrefs.file);

    protected static GameObject Make(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    /// <summary>
    /// Created inactive so a test can see a script switch it on.
    /// </summary>
    protected static GameObject Hidden(string name)
    {
        var g = Make(name);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// One-second self-destruction is what lets the enemy test see the Smash clone disappear after
    /// 1.1 s.
    /// </summary>
    protected static GameObject Effect(string name)
    {
        var g = Engine.Prefab(name);
        g.AddComponent<destroy_self>().destroyInXSeconds = 1;
        return g;
    }

    protected static int SavedInt(string key)
    {
        PlayerPrefs.file = PlayerPrefs.file;
        return PlayerPrefs.GetInt(key);
    }

    protected static load_level_fade MainCamera()
    {
        // The MainCamera tag is what Camera.main looks up, which the fade test relies on when it
        // sends fadeOut.
        var camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        var fade = camera.AddComponent<load_level_fade>();
        fade.loadLevelInSeconds = 1f;
        return fade;
    }

    protected static behavior_player Player()
    {
        var car = Make("Player");
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        var player = car.AddComponent<behavior_player>();
        player.carCollisionSound = car.AddComponent<AudioSource>();
        player.sideCollisionSound = car.AddComponent<AudioSource>();
        player.particleDestroy = Effect("Explosion");
        player.soundDestroyObject = Effect("Boom");
        // Each check field points at the same object as its damage particle.
        player.particle1ActiveCheck = player.damageParticle1 = Hidden("Smoke");
        player.particle2ActiveCheck = player.damageParticle2 = Hidden("HeavySmoke");
        player.barrierLeftParticle = Hidden("SparksLeft");
        player.barrierRightParticle = Hidden("SparksRight");
        player.DeactivateTouchControls = Make("TouchControls");
        player.LoadLevelNumberOnDeath = 1;
        var left = Make("LeftButton");
        // The buttons sit under DeactivateTouchControls, so the override test's parent object
        // contains them.
        left.transform.parent = player.DeactivateTouchControls.transform;
        left.AddComponent<touch_move_left>().player = car;
        var right = Make("RightButton");
        right.transform.parent = player.DeactivateTouchControls.transform;
        right.AddComponent<touch_move_right>().player = car;
        return player;
    }

    protected static behavior_enemy Enemy()
    {
        var enemy = Make("Truck", "Enemy").AddComponent<behavior_enemy>();
        enemy.enemyDown = true;
        enemy.enemySound = enemy.gameObject.AddComponent<AudioSource>();
        enemy.particleDestroy = Effect("Smash");
        enemy.soundDestroyObject = Effect("Crash");
        enemy.particleSpawnPoint = enemy.gameObject;
        return enemy;
    }
}
