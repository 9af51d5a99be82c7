// Stand-in for the game engine: components, input, saved values and the screen. Devices only keep
// state (sound playing, the accelerometer as the host sets it, the GUI colour as last set).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font = new Font();
    }

    public class Camera : Component
    {
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Font
    {
        public Material material = new Material();
    }

    public class Material
    {
        public Color color = Color.white;
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats[name];
    }

    public class Texture
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s in this stub, so 50 frames make one second; Unity's deltaTime changes
        /// from frame to frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Input
    {
        /// <summary>
        /// A plain field here that the host writes; in Unity, acceleration is a read-only property
        /// filled from the device.
        /// </summary>
        public static Vector3 acceleration;

        public static bool GetKey(string name) => Engine.keys.Contains(name);

        public static bool GetKeyUp(string name) => Engine.released.Contains(name);
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.next = index;
    }

    public static class PlayerPrefs
    {
        static string path = Path.Combine(Path.GetTempPath(), "playerprefs.txt");
        static Dictionary<string, int> values;

        public static string file
        {
            get => path;
            set { path = value; values = null; }
        }

        static Dictionary<string, int> saved => values ??= File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => saved[key] = value;

        public static void Save() => File.WriteAllLines(path, saved.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll() => saved.Clear();
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public struct Rect
    {
        /// <summary>
        /// The arguments are discarded in this stub; Unity's Rect keeps them as its x, y, width and
        /// height.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public enum EventType { Layout, Repaint }

    public class Event
    {
        public static Event current = new Event();
        public EventType type;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
