// Stand-in for the Unity engine (UnityEngine): the objects, components and services that the
// game's scripts call, and the host's loop that runs them (Engine). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A deep copy of a GameObject: its own components, events and children; a
        /// reference to an object outside the copy stays as it is.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<object, object>();
            // Only a GameObject may be passed, as the cast throws for anything else, while Unity
            // also instantiates from a component and returns the copy's component.
            var copy = Copy((GameObject)(object)original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(component);
                        if (value is Events.UnityEventBase)
                            field.SetValue(component, Activator.CreateInstance(value.GetType()));
                        else if (value != null && map.TryGetValue(value, out var mapped))
                            field.SetValue(component, mapped);
                    }
            return (T)(object)copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            // Components are shallow copies: every field, private ones too, is copied, and a list
            // the original holds is shared with the copy, where Unity copies serialized fields and
            // gives the copy its own lists.
            var copy = new GameObject(source.name, source.components.Select(c => (Component)c.MemberwiseClone()));
            copy.active = source.active;
            map[source] = copy;
            for (int i = 0; i < source.components.Count; i++)
                map[source.components[i]] = copy.components[i];
            copy.transform.SetParent(parent);
            foreach (var child in source.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public Transform transform { get; private set; }

        /// <summary>With typeof(RectTransform) among the components, it takes the place of the Transform.</summary>
        public GameObject(string name, params Type[] components)
            : this(name, new[] { components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform() })
        {
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        internal GameObject(string name, IEnumerable<Component> components)
        {
            this.name = name;
            foreach (var component in components)
                Attach(component);
            Engine.objects.Add(this);
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform t)
            {
                transform = t;
                t.children = new List<Transform>();
                t.parentTransform = null;
            }
            if (component is MonoBehaviour behaviour)
                behaviour.awoken = behaviour.started = false;
            components.Add(component);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes; unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        /// <summary>Finds a descendant by a path of child names ("a/b"), inactive ones too; null when absent.</summary>
        public Transform FindChild(string path)
        {
            var found = this;
            foreach (var part in path.Split('/'))
            {
                found = found.children.Find(c => c.gameObject.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the method of that name after the delay, as the engine runs.</summary>
        public void Invoke(string methodName, float time) => Engine.timers.Add((Time.time + time, this, methodName));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Reads Resources/&lt;path&gt; beside the program: a .png as a Sprite named after
    /// the file, any other file as a TextAsset; null when absent.</summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path, Type systemTypeInstance)
        {
            var folder = Path.Combine(root, Path.GetDirectoryName(path));
            var name = Path.GetFileName(path);
            if (!Directory.Exists(folder))
                return null;
            foreach (var file in Directory.GetFiles(folder, name + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == name))
            {
                bool image = file.EndsWith(".png");
                if (systemTypeInstance == typeof(Sprite) && image)
                    return new Sprite { name = name };
                if (systemTypeInstance == typeof(TextAsset) && !image)
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    /// <summary>Ints kept in a file (one "key value" a line), read at first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        /// <summary>The host's setting: where the values are kept.</summary>
        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + " " + p.Value));
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From min to max, max left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>The host's loop: each frame calls Awake and Start once for each active component
    /// before its first Update, then Update, then fires the Invoke timers that are due.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float due, MonoBehaviour target, string method)> timers = new List<(float, MonoBehaviour, string)>();

        /// <summary>Drops every object and timer, as a new scene load would.</summary>
        public static void Reset()
        {
            objects.Clear();
            timers.Clear();
            // Time.time starts again at 0, unlike Unity, where it counts from the start of the
            // game across scene loads.
            Time.time = 0;
        }

        /// <summary>Whether the object belongs to the scene that runs now.</summary>
        public static bool Holds(GameObject gameObject) => objects.Contains(gameObject);

        /// <summary>Runs the frames of that many seconds, one frame at least.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001f));
            for (int i = 0; i < frames; i++)
                Frame();
        }

        static void Frame()
        {
            // Every frame lasts exactly FrameTime, where Unity's deltaTime is the measured length
            // of the last frame.
            Time.deltaTime = FrameTime;
            List<MonoBehaviour> waiting;
            while ((waiting = Active().Where(b => !b.awoken || (b.enabled && !b.started)).ToList()).Count > 0)
            {
                foreach (var b in waiting.Where(b => !b.awoken))
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                foreach (var b in waiting.Where(b => b.enabled && !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (var b in Active().Where(b => b.enabled))
                Call(b, "Update");
            Time.time += FrameTime;
            foreach (var timer in timers.Where(t => t.due <= Time.time + 0.001f).ToList())
            {
                timers.Remove(timer);
                Call(timer.target, timer.method);
            }
        }

        static List<MonoBehaviour> Active() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Call(MonoBehaviour target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
    }
}
