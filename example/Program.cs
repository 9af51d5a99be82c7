// Plays the engine's part for the game's scripts: builds the levels in code, feeds input and
// prints what the scripts did. Art and effects are blank placeholders; the rules are all in src/.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives a whole session against the stub engine. It registers builders for levels 0, 1 and 2,
/// loads level 0, then alternates scripted clicks, tilts and key holds with runs of frames. Watch
/// prints whenever the level changes or a watched name appears or vanishes, and Play prints a
/// status line every 50 frames.
/// </summary>
static class Program
{
    static GameObject music;
    static GameObject road;
    static GameObject[] enemies;
    static string[] watched = { "Music(Clone)", "Player", "Smoke", "HeavySmoke", "SparksLeft", "SparksRight", "Explosion(Clone)" };
    /// <summary>
    /// shown[i] records whether watched[i] could be found at the previous Watch, so only changes
    /// are printed; both arrays must keep the same length and order.
    /// </summary>
    static bool[] shown = new bool[watched.Length];
    static int frames;
    static int level = -1;

    static void Main()
    {
        // Engine.Prefab takes the new object straight back out of Engine.objects. The prefab
        // itself therefore never gets messages, never shows up in Find and is not removed by level
        // loads; only its copies, named with "(Clone)", can be found.
        music = Engine.Prefab("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<music_control>();
        music.AddComponent<dont_destroy_on_load>();
        road = Engine.Prefab("Road");
        Road(road);
        enemies = new[] { Enemy("Car"), Enemy("Truck"), Enemy("Van") };
        Engine.Level(0, Boot);
        Engine.Level(1, Menu);
        Engine.Level(2, Game);
        Engine.Load(0);
        Watch();
        Play(1f);
        Click("TiltButton");
        Play(1f);
        Click("Play");
        Play(3f);
        Say("tilt left");
        Input.acceleration = new Vector3(-0.04f, 0f, 0f);
        Play(1.5f);
        Say("tilt right");
        Input.acceleration = new Vector3(0.04f, 0f, 0f);
        Play(1.5f);
        Input.acceleration = Vector3.zero;
        PlayUntilMenu();
        Click("TouchButton");
        Play(1f);
        Click("Play");
        Play(3f);
        Say("hold the left touch button");
        // Holding a touch button means Press (OnMouseEnter, OnMouseDown), some frames, then Lift
        // (OnMouseUp, OnMouseExit).
        Engine.Press(GameObject.Find("LeftButton"));
        Play(0.6f);
        Engine.Lift(GameObject.Find("LeftButton"));
        Say("hold the right arrow key");
        // Hold puts the key in Engine.keys, so Input.GetKey("right") is true each frame until
        // Release. Release also makes GetKeyUp("right") true for the next frame only.
        Engine.Hold("right");
        Play(0.6f);
        Engine.Release("right");
        PlayUntilMenu();
        Say("quit");
        Engine.Quit();
        Console.WriteLine("high score: " + PlayerPrefs.GetInt("HighScore", 0));
    }

    static void Say(string text) => Console.WriteLine("  > " + text);

    /// <summary>
    /// A click is a Press and a Lift with no frame between them. The name must belong to an active
    /// object, because GameObject.Find skips inactive ones and returns null.
    /// </summary>
    static void Click(string name)
    {
        Say("click " + name);
        Engine.Press(GameObject.Find(name));
        Engine.Lift(GameObject.Find(name));
    }

    static void PlayUntilMenu()
    {
        // Runs one second at a time, at most 60 times, until level 1 is loaded. The extra second
        // afterwards lets the new menu's scripts start before the next click.
        for (int i = 0; i < 60 && Engine.level != 1; i++)
            Play(1f);
        Play(1f);
    }

    static void Play(float seconds)
    {
        // The frame count is seconds over the fixed 0.02 s step, rounded: 1.5 s gives 75 frames
        // and 0.6 s gives 30.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            Engine.Frame();
            Watch();
            // frames counts across all calls, so frames / 50 is the total simulated seconds so
            // far. The enemy count covers only active objects in the scene, which leaves out the
            // prefabs.
            if (++frames % 50 == 0)
                Console.WriteLine($"{frames / 50,3}s level {Engine.level} car x {Car()} health {Text("HealthText")} score {Text("ScoreText")} high score {Text("HighScoreText")} enemies {Engine.objects.Count(g => g.tag == "Enemy" && g.activeInHierarchy)} fade {GUI.color.a:F2}");
        }
    }

    static void Watch()
    {
        if (level != Engine.level)
            Console.WriteLine("  level " + (level = Engine.level) + " loaded");
        for (int i = 0; i < watched.Length; i++)
            if (shown[i] != (shown[i] = GameObject.Find(watched[i]) != null))
                Console.WriteLine((shown[i] ? "  + " : "  - ") + watched[i]);
    }

    /// <summary>
    /// The test uses the engine's bool conversion, which is false for null and for destroyed
    /// objects, so a removed player prints "-".
    /// </summary>
    static string Car() => GameObject.Find("Player") ? GameObject.Find("Player").transform.position.x.ToString("F2") : "-";

    static string Text(string name) => GameObject.Find(name) ? GameObject.Find(name).GetComponent<TextMesh>().text : "-";

    static GameObject Make(string name, float x = 0f, float z = 0f, GameObject parent = null)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, 0f, z);
        g.transform.parent = parent?.transform;
        return g;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        var g = Make(name, 0f, 0f, parent);
        g.SetActive(false);
        return g;
    }

    static GameObject Button(string name)
    {
        var g = Make(name);
        g.AddComponent<BoxCollider>();
        g.AddComponent<AudioSource>();
        return g;
    }

    static GameObject Effect(string name)
    {
        var g = Engine.Prefab(name);
        g.AddComponent<destroy_self>().destroyInXSeconds = 1;
        return g;
    }

    static GameObject Enemy(string name)
    {
        var g = Engine.Prefab(name);
        g.tag = "Enemy";
        g.AddComponent<Rigidbody>();
        // Contact compares half-sizes. Against the player's 2 by 2 by 4 box, an enemy touches when
        // |dx| < 2.5, |dy| < 2 and |dz| < 4.
        g.AddComponent<BoxCollider>().size = new Vector3(3f, 2f, 4f);
        var enemy = g.AddComponent<behavior_enemy>();
        enemy.enemyRandomDirection = true;
        enemy.enemySound = g.AddComponent<AudioSource>();
        enemy.particleDestroy = Effect("Smash");
        enemy.soundDestroyObject = Effect("SmashSound");
        // Instantiate replaces any field that points at the source object or one of its components
        // with the copy's own. Each spawned enemy's particleSpawnPoint and enemySound therefore
        // refer to that enemy, not to the prefab.
        enemy.particleSpawnPoint = g;
        return g;
    }

    static void Road(GameObject g)
    {
        g.AddComponent<Renderer>();
        g.AddComponent<SetScrollSpeed>().speed = 1f;
        var piece = g.AddComponent<manage_repeated_scene_objects>();
        piece.objectSpeed = 5;
        piece.zDirection = 1f;
        piece.CreateNewObject = 4f;
        piece.DestroyOldObject = 8f;
        piece.NewRepeatedObject = road;
        piece.zCoordinate = -20f;
    }

    static void Barrier(string tag, float x, float z, float width, float length)
    {
        // Barriers have no Rigidbody, and the engine only pairs boxes where at least one has one,
        // so barriers never touch each other. The left one (x = -4, width 1) meets the 2-wide
        // player while the player's x lies between -5.5 and -2.5.
        var g = Make(tag, x, z);
        g.tag = tag;
        g.AddComponent<BoxCollider>().size = new Vector3(width, 2f, length);
    }

    static load_level_fade MainCamera()
    {
        var g = Make("Main Camera", 0f, 8f);
        g.tag = "MainCamera";
        g.AddComponent<Camera>();
        var fade = g.AddComponent<load_level_fade>();
        fade.fadeOutTexture = new Texture2D();
        fade.loadLevelInSeconds = 2f;
        return fade;
    }

    static void Boot()
    {
        var fade = MainCamera();
        fade.instantLoadLevel = true;
        fade.instantLoadLevelNumber = 1;
    }

    static void Menu()
    {
        MainCamera().gameObject.AddComponent<CarCamAround>().target = Make("MenuCar").transform;
        Make("HighScoreText").AddComponent<TextMesh>().gameObject.AddComponent<prefs_read_high_score>();
        Button("Play").AddComponent<ui_button_commands>().LoadLevelNumber = 2;
        Make("MusicStart").AddComponent<music_start>().musicObject = music;
        Make("Ads").AddComponent<AdsManager>();
        var options = Make("Options").AddComponent<prefs_read_options>();
        options.enableObject1 = Option("TiltOn", true);
        options.enableObject2 = Option("TouchOn", false);
        Toggle("TiltButton", options.enableObject1, options.enableObject2);
        Toggle("TouchButton", options.enableObject2, options.enableObject1);
        Button("ResetButton").AddComponent<debug_prefs_reset>();
    }

    static GameObject Option(string name, bool tilt)
    {
        var g = Make(name);
        g.AddComponent<controls_set>().enableTilt = tilt;
        g.SetActive(false);
        return g;
    }

    static void Toggle(string name, GameObject enable, GameObject disable)
    {
        var toggle = Button(name).AddComponent<controls_toggle>();
        toggle.toggleEnable = enable;
        toggle.toggleDisable = disable;
    }

    static void Game()
    {
        MainCamera();
        var car = Make("Player");
        // Turned 180 degrees about y, so the car's local forward points along -z.
        car.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 4f);
        var player = car.AddComponent<behavior_player>();
        player.carCollisionSound = car.AddComponent<AudioSource>();
        player.sideCollisionSound = car.AddComponent<AudioSource>();
        player.particleDestroy = Effect("Explosion");
        player.soundDestroyObject = Effect("ExplosionSound");
        player.particle1ActiveCheck = player.damageParticle1 = Hidden("Smoke", car);
        player.particle2ActiveCheck = player.damageParticle2 = Hidden("HeavySmoke", car);
        player.barrierLeftParticle = Hidden("SparksLeft", car);
        player.barrierRightParticle = Hidden("SparksRight", car);
        // LeftButton and RightButton are children of TouchControls, so deactivating it also hides
        // them from Find and from every message.
        player.DeactivateTouchControls = Make("TouchControls");
        player.LoadLevelNumberOnDeath = 1;
        Make("LeftButton", 0f, 0f, player.DeactivateTouchControls).AddComponent<touch_move_left>().player = car;
        Make("RightButton", 0f, 0f, player.DeactivateTouchControls).AddComponent<touch_move_right>().player = car;
        Make("Health").AddComponent<HealthInit>().SetHealth = 100;
        var health = Make("HealthText").AddComponent<TextMesh>();
        var draw = health.gameObject.AddComponent<HealthDraw>();
        draw.healthColorWhite = draw.healthColorRed = health;
        var score = Make("Score");
        score.AddComponent<TimeInit>().SetTiming = 1;
        score.AddComponent<TimeIncrementTimer>().timer = 1f;
        Make("ScoreText").AddComponent<TextMesh>().gameObject.AddComponent<TimeDraw>();
        var traffic = Make("Traffic", 0f, -8f).AddComponent<spawn_enemy>();
        traffic.enemy1 = enemies[0];
        traffic.enemy2 = enemies[1];
        traffic.enemy3 = enemies[2];
        traffic.timeInterval = 2f;
        traffic.enemy1yRotation = traffic.enemy2yRotation = traffic.enemy3yRotation = -90;
        Road(Make("Road"));
        Make("Sign", 6f, -20f).AddComponent<Rotate>().speed = new Vector3(0f, 90f, 0f);
        Barrier("barrierLeft", -4f, 0f, 1f, 40f);
        Barrier("barrierRight", 4f, 0f, 1f, 40f);
        Barrier("barrierTerminate", 0f, 16f, 20f, 1f);
    }
}
