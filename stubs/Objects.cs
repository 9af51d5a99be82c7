// Stand-in for the game engine: objects, components and the scripts' base class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !Dead(o);

        public static void Destroy(Object o)
        {
            // Only GameObjects are destroyed in this stub and passing a component does nothing,
            // whereas Unity removes that component.
            if (o is GameObject g)
                Engine.doomed.Add(g);
        }

        public static void DestroyObject(Object o) => Destroy(o);

        public static void DontDestroyOnLoad(Object o)
        {
            if (o is GameObject g)
                Engine.kept.Add(g);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and its children are left out; Unity's
            // Instantiate also accepts components and copies the whole hierarchy.
            var from = (GameObject)original;
            var to = new GameObject(from.name + "(Clone)") { tag = from.tag, activeSelf = from.activeSelf };
            to.transform.position = position;
            to.transform.rotation = rotation;
            var copies = from.components.Skip(1).ToDictionary(c => (Object)c, c => (Object)c.CopyTo(to));
            copies[from] = to;
            copies[from.transform] = to.transform;
            foreach (var c in copies.Values.OfType<Component>())
                foreach (var field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                    if (field.GetValue(c) is Object o && copies.TryGetValue(o, out var copy))
                        field.SetValue(c, copy);
            return to;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool live => Engine.objects.Contains(this) && activeInHierarchy;

        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
                Engine.pending.Add(b);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public void SetActive(bool value)
        {
            var wasActive = Tree().Where(g => g.activeInHierarchy).ToList();
            // Turning an object on sends no OnEnable in this stub, though Unity sends it to each
            // script that becomes active.
            activeSelf = value;
            foreach (var g in wasActive)
                if (!g.activeInHierarchy)
                    Engine.Send(g, "OnDisable");
        }

        public void SetActiveRecursively(bool state) => Tree().ForEach(g => g.SetActive(state));

        internal List<GameObject> Tree() => Engine.objects.Where(g => g.transform.parent == transform).SelectMany(g => g.Tree()).Prepend(this).ToList();

        public void SendMessage(string methodName) => Engine.Send(this, methodName);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public Renderer renderer => gameObject.GetComponent<Renderer>();

        public AudioSource audio => gameObject.GetComponent<AudioSource>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

        internal Component CopyTo(GameObject target) => target.Add((Component)MemberwiseClone());
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Call(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            double degrees = 180 / Math.PI;
            rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * degrees), (float)(Math.Atan2(d.x, d.z) * degrees), 0);
        }
    }
}
