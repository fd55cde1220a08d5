// Stand-in for the Unity engine (UnityEngine): the scene's objects and components in Unity's lifecycle order,
// input, time, random numbers, PlayerPrefs and the application. Not the engine: nothing is drawn or heard, and
// PlayerLoop is the host's part that runs the frames.

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.All.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).FirstOrDefault();
        }

        /// <summary>
        /// This stub only deactivates the object (OnDisable runs, OnDestroy never does) and drops
        /// it from the scene, and a component argument throws an InvalidCastException. Unity
        /// destroys the object or component itself.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            var gameObject = (GameObject)obj;
            gameObject.SetActive(false);
            gameObject.transform.SetParent(null);
            GameObject.roots.Remove(gameObject);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>What the example's look command shows of this component; null shows nothing.</summary>
        public virtual string Describe() => GetType().Name;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, started, live;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (awoken)
                    Activate(gameObject.activeInHierarchy);
            }
        }

        public override string Describe() => enabled ? base.Describe() : base.Describe() + " off";

        /// <summary>Awake the first time the object is active, then OnEnable or OnDisable as its state changes.</summary>
        internal void Activate(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake");
            }

            if (!active)
                PlayerLoop.coroutines.RemoveAll(c => c.owner == this);
            if (live == (active && enabled))
                return;
            live = active && enabled;
            Send(live ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls the method of that name, found as Unity finds its messages, whatever its access.</summary>
        internal void Send(string message)
        {
            for (var type = GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, null);
                    return;
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield, then one step a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                PlayerLoop.coroutines.Add((this, routine));
        }

        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoop.coroutines.RemoveAll(c => c.routine == routine);
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal static IEnumerable<GameObject> All => roots.ToList().SelectMany(r => r.Tree());

        private IEnumerable<GameObject> Tree() => transform.children.ToList().SelectMany(c => c.gameObject.Tree()).Prepend(this);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // The name is copied once here, so renaming the object later does not reach its
            // components. In Unity a component's name is always its object's name.
            component.name = name;
            components.Add(component);
            if (component is Behaviour behaviour && activeInHierarchy)
                behaviour.Activate(true);
            return component;
        }

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
                Propagate(!wasActive);
        }

        private void Propagate(bool active)
        {
            foreach (var behaviour in GetComponents<Behaviour>())
                behaviour.Activate(active);
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelf)
                    child.gameObject.Propagate(active);
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Moving an object under a parent with a different active state calls no OnEnable or
        /// OnDisable here, unlike Unity.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent == null)
                GameObject.roots.Remove(gameObject);
            else
                parent.children.Remove(this);
            parent = newParent;
            if (parent == null)
                GameObject.roots.Add(gameObject);
            else
                parent.children.Add(this);
        }

        public override string Describe() => localScale == Vector3.one ? null : "scale " + localScale;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[audio] PlayOneShot({clip.name})");

        public override string Describe() => base.Describe() + (mute ? " muted" : " sound on");
    }

    public class Animator : Behaviour
    {
        private string lastTrigger;

        public void SetTrigger(string trigger)
        {
            Console.WriteLine($"[animator] SetTrigger({trigger})");
            lastTrigger = trigger;
        }

        public override string Describe() => base.Describe() + " " + lastTrigger;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"[debug] Log({message})");

        public static void LogWarning(object message) => Console.WriteLine($"[debug] LogWarning({message})");
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static KeyCode? released;

        public static bool GetKeyUp(KeyCode key) => released == key;
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, so phone-only code paths run; Unity reports the platform
        /// the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void Quit()
        {
            Console.WriteLine("[app] Quit()");
            Environment.Exit(0);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.05 s, or twenty frames per second, in this stub; Unity measures the real time
        /// between frames.
        /// </summary>
        public static float deltaTime => 0.05f;

        public static float time { get; internal set; }
    }

    /// <summary>The file playerprefs.txt in the working folder, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.txt";

        private static readonly Dictionary<string, string> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Where(l => l.Contains('=')).ToDictionary(l => l[..l.IndexOf('=')], l => l[(l.IndexOf('=') + 1)..])
            : new Dictionary<string, string>();

        static PlayerPrefs() => AppDomain.CurrentDomain.ProcessExit += (sender, args) => Save();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value.ToString();

        public static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    /// <summary>The host's part: runs one frame, with the key released in it.</summary>
    public static class PlayerLoop
    {
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        /// <summary>
        /// There is no FixedUpdate, LateUpdate or rendering here, unlike Unity's loop.
        /// </summary>
        public static void RunFrame(KeyCode? keyUp = null)
        {
            Input.released = keyUp;
            Time.time += Time.deltaTime;
            var live = GameObject.All.SelectMany(o => o.GetComponents<Behaviour>()).Where(b => b.live).ToList();
            foreach (var behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }

            foreach (var behaviour in live.Where(b => b.live))
                behaviour.Send("Update");
            foreach (var coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            foreach (var invoke in invokes.Where(i => i.time <= Time.time + 0.001f).ToList())
            {
                invokes.Remove(invoke);
                invoke.owner.Send(invoke.method);
            }

            Input.released = null;
        }
    }
}

namespace UnityEngine.UI
{
}
