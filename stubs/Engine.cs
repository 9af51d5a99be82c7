// Stand-in for the game engine: the frame loop, messages, coroutines, box contacts, level loading
// and the host's controls (used by the example and the tests). Written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static int level = -1;
        internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static HashSet<string> keys = new HashSet<string>();
        internal static HashSet<string> released = new HashSet<string>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static int? next;
        static Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double due;
        }

        static double time => frame * (double)Time.deltaTime;

        public static void Level(int number, Action build) => levels[number] = build;

        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Hold(string key) => keys.Add(key);

        public static void Release(string key)
        {
            keys.Remove(key);
            released.Add(key);
        }

        public static void Press(GameObject target)
        {
            Send(target, "OnMouseEnter");
            Send(target, "OnMouseDown");
        }

        public static void Lift(GameObject target)
        {
            Send(target, "OnMouseUp");
            Send(target, "OnMouseExit");
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            var ready = pending.Where(b => b.gameObject.live).ToList();
            pending.RemoveAll(b => ready.Contains(b) || !objects.Contains(b.gameObject));
            // Awake waits for the next Frame here, together with Start; Unity calls Awake as soon
            // as a script is added to, or instantiated on, an active object.
            foreach (var b in ready)
                Call(b, "Awake");
            foreach (var b in ready)
                Call(b, "Start");
            Broadcast("Update");
            foreach (var r in routines.ToList())
                if (!r.owner.gameObject.live || r.frame < frame && time + 1e-6 >= r.due)
                    Step(r);
            Touch();
            Broadcast("LateUpdate");
            foreach (var type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current.type = type;
                Broadcast("OnGUI");
            }
            Sweep();
            released.Clear();
            if (next is int number)
                Load(number);
        }

        public static void Load(int number)
        {
            next = null;
            doomed.AddRange(objects.Where(g => !kept.Contains(g)));
            Sweep();
            level = number;
            levels[number]();
        }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            doomed.AddRange(objects);
            Sweep();
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            objects.Clear();
            pending.Clear();
            keys.Clear();
            released.Clear();
            kept.Clear();
            doomed.Clear();
            levels.Clear();
            routines.Clear();
            contacts.Clear();
            next = null;
            level = -1;
            frame = 0;
            Input.acceleration = Vector3.zero;
            GUI.color = Color.white;
        }

        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                Call(b, message, args);
        }

        internal static void Call(MonoBehaviour target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // A handler whose parameter count differs from the message is skipped here. An
            // OnCollisionEnter declared with no parameter therefore gets nothing, while Unity also
            // calls such handlers without the Collision argument.
            if (method == null || method.GetParameters().Length != args.Length)
                return;
            try
            {
                if (method.Invoke(target, args) is IEnumerator steps)
                    StartCoroutine(target, steps);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            bool more = false;
            if (routine.owner.gameObject.live)
            {
                try
                {
                    more = routine.steps.MoveNext();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
            routine.frame = frame;
            routine.due = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            if (!more)
                routines.Remove(routine);
        }

        static void Broadcast(string message)
        {
            foreach (var g in objects.ToList())
                if (g.live)
                    Send(g, message);
        }

        static void Touch()
        {
            var boxes = objects.Where(g => g.live && g.GetComponent<BoxCollider>() != null).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            foreach (var a in boxes)
                foreach (var b in boxes)
                    if (a != b && (a.rigidbody != null || b.rigidbody != null) && Overlap(a, b))
                        now.Add((a, b));
            foreach (var (a, b) in now)
                if (a.live)
                    Send(a, contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter", new Collision { gameObject = b });
            foreach (var (a, b) in contacts)
                if (!now.Contains((a, b)) && a.live && b.live)
                    Send(a, "OnCollisionExit", new Collision { gameObject = b });
            contacts = now;
        }

        static bool Overlap(GameObject a, GameObject b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 size = a.GetComponent<BoxCollider>().size + b.GetComponent<BoxCollider>().size;
            // Boxes here are centred on the position and are never rotated or scaled; in Unity a
            // BoxCollider follows its center and its transform's rotation and scale.
            return Math.Abs(d.x) * 2 < size.x && Math.Abs(d.y) * 2 < size.y && Math.Abs(d.z) * 2 < size.z;
        }

        static void Sweep()
        {
            while (doomed.Count > 0)
            {
                var g = doomed[0];
                doomed.RemoveAt(0);
                if (!objects.Contains(g))
                    continue;
                doomed.AddRange(g.Tree().Skip(1));
                if (g.activeInHierarchy)
                    Send(g, "OnDisable");
                Send(g, "OnDestroy");
                objects.Remove(g);
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
        }
    }
}
