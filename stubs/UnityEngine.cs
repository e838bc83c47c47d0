// Stand-in for the Unity engine's object model and frame loop (UnityEngine): objects, components,
// behaviours and their messages, Invoke, Time, scene loads, and the host-side Engine.Run and
// Engine.Reset that a host (the example or a test) uses in place of the Unity player.
// Nothing is rendered and no physics runs: the host calls the scripts' collision methods itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f)
        {
            // With no delay, the object goes at once and its scripts get OnDisable but no
            // OnDestroy. Unity instead waits until the end of the frame and sends OnDestroy.
            if (t > 0f)
                Engine.Schedule(t, null, () => Destroy(obj));
            else if (obj is GameObject go)
                go.Kill(true);
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var from = original as GameObject;
            // Only a GameObject can be copied here, and without its children. Each component is a
            // shallow copy, so its fields still point at the original's objects, unlike Unity,
            // which copies the whole hierarchy and remaps references inside it.
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag, active = from.active };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in from.components.Where(c => !(c is Transform)))
                copy.components.Add(c.CopyTo(copy));
            if (copy.activeInHierarchy)
                foreach (var c in copy.components.ToList())
                    Engine.Wake(c);
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.requiredComponent) == null)
                    AddComponent(r.requiredComponent);
            var c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components.OfType<T>())
                    return c;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            // This searches inactive children too, unlike Unity, which by default looks only at
            // active ones.
            return Tree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public void SetActive(bool value)
        {
            var was = Tree().Select(g => (g, g.activeInHierarchy)).ToList();
            active = value;
            foreach (var (g, before) in was.Where(w => w.g.activeInHierarchy != w.Item2))
                foreach (var c in g.components.ToList())
                    if (!before)
                        Engine.Wake(c);
                    else if (c is MonoBehaviour b && b.enabled)
                        Engine.Send(b, "OnDisable");
        }

        /// <summary>
        /// Any tag string is accepted here, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        internal void Kill(bool disable)
        {
            if (destroyed)
                return;
            if (disable && activeInHierarchy)
                foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
                    Engine.Send(b, "OnDisable");
            foreach (var child in transform.children.ToList())
                child.gameObject.Kill(disable);
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.parent = null;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is MonoBehaviour b)
                b.awoken = b.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(time, this, () => Engine.Send(this, methodName, true));
        }

        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type requiredComponent;
        public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public static class Time
    {
        internal static double now, delta;
        public static float timeScale = 1f;
        public static float deltaTime => (float)delta;
        public static float time => (float)now;
    }

    /// <summary>
    /// The host's side of the player loop. Unity has no such class.
    /// </summary>
    public static class Engine
    {
        public const double FrameTime = 0.02;
        static List<(double due, MonoBehaviour owner, Action call)> timers = new List<(double, MonoBehaviour, Action)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneName = "";

        /// <summary>Plays frames of 0.02 s until that much time has passed.</summary>
        public static void Run(float seconds)
        {
            for (long i = (long)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        /// <summary>For tests: every object gone, PlayerPrefs empty, Time at 0, input cleared.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToList())
                g.Kill(false);
            timers.Clear();
            PlayerPrefs.Clear();
            Time.now = Time.delta = 0;
            Time.timeScale = 1f;
            Input.Clear();
            sceneName = "";
            UnityEngine.Advertisements.Advertisement.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        }

        static void Frame()
        {
            Time.delta = FrameTime * Time.timeScale;
            Time.now += Time.delta;
            var live = Behaviours();
            foreach (var b in live.Where(b => !b.started && Ready(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once per frame here, whatever the timeScale, unlike Unity,
            // which runs it zero or more times per frame to keep its fixed step.
            Each(live, "FixedUpdate");
            Each(live, "Update");
            var due = timers.Where(t => t.due <= Time.now + 1e-5).OrderBy(t => t.due).ToList();
            timers.RemoveAll(due.Contains);
            foreach (var t in due.Where(t => t.owner == null || !t.owner.destroyed))
                t.call();
            Each(live, "LateUpdate");
            // Here OnAnimatorIK comes after LateUpdate for each ready script whose object has an
            // Animator. Unity calls it in the animation pass before LateUpdate, and only for
            // layers with IK Pass on.
            Each(live.Where(b => b.gameObject.GetComponent<Animator>() != null).ToList(), "OnAnimatorIK");
            Input.EndFrame();
        }

        internal static List<MonoBehaviour> Behaviours() => GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static bool Ready(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void Each(List<MonoBehaviour> live, string message)
        {
            foreach (var b in live.Where(b => b.started && Ready(b)))
                Send(b, message);
        }

        internal static void Schedule(double delay, MonoBehaviour owner, Action call) => timers.Add((Time.now + delay, owner, call));

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b))
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy)
                Send(b, "OnEnable");
        }

        /// <summary>Calls a script's own method by name, public or private, logging what it throws as Unity does.</summary>
        internal static void Send(MonoBehaviour b, string method, bool invoked = false)
        {
            if (!methods.TryGetValue((b.GetType(), method), out var m))
                methods[(b.GetType(), method)] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length > 0)
            {
                if (invoked)
                    Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void LoadScene(string name)
        {
            Debug.Log("Loading scene " + name);
            // Objects that are not kept are destroyed at once, and no new scene is built, unlike
            // Unity, whose LoadScene finishes on the next frame and creates the scene's objects.
            foreach (var g in GameObject.all.Where(g => !g.kept && g.transform.parent == null).ToList())
                g.Kill(true);
            sceneName = name;
        }
    }
}
