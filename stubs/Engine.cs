// Stand-in for the Unity engine's core (UnityEngine): a plain scene that lets the game's scripts run
// here. It holds only what src/ calls, plus the host calls in Engine that the example and the
// tests use to load scenes, run frames and read the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.Dead;
        public static implicit operator bool(Object o) => !Gone(o);
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here, and a component fails; the copy keeps the
            // original's public field values as they are, so references into the copied hierarchy
            // still point at the original's, whereas Unity also clones a component's object and
            // remaps such references.
            var copy = Engine.Copy(original as GameObject, null);
            Engine.Awake(copy.transform.All().Select(t => t.gameObject));
            return copy as T;
        }

        public static void Destroy(Object o)
        {
            // This marks the object dead at once, so it compares equal to null in the same frame
            // and its behaviours miss that frame's remaining Update calls; Unity waits until after
            // the current Update loop.
            o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            ((GameObject)o).kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal override bool Dead => destroyed || transform.parent != null && transform.parent.gameObject.Dead;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !Dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g.tag == tag);

        /// <summary>
        /// This stays silent when no behaviour has the method; Unity by default reports an error
        /// when there is no receiver.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (var b in GetComponents<MonoBehaviour>()) Engine.Call(b, method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool Dead => destroyed || gameObject.Dead;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => transform.All().Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// The local position is kept, so the world position changes with the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(new Vector3(x, y, z));

        public void LookAt(Vector3 target)
        {
            var d = target - position;
            var pitch = Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler(new Vector3((float)(-pitch * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0));
        }

        public Transform GetChild(int index) => children[index];
        internal IEnumerable<Transform> All() => children.SelectMany(c => c.All()).Prepend(this);
    }

    /// <summary>The host's side: scenes, frames, messages, invokes and triggers.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static string pending;
        public static string scene;
        public static bool quit;

        /// <summary>The active objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(g => g.activeInHierarchy);

        public static void Register(string name, Action build) => scenes[name] = build;

        /// <summary>Takes an object and its children out of the scene, as a template for Instantiate.</summary>
        public static void Prefab(GameObject g)
        {
            foreach (var t in g.transform.All()) objects.Remove(t.gameObject);
        }

        /// <summary>A new process: no scene, time 0, no input, empty PlayerPrefs, no ad ready.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); invokes.Clear(); later.Clear(); touching.Clear();
            pending = scene = null; quit = false;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1;
            PlayerPrefs.values.Clear(); Input.buttons.Clear(); Input.axes.Clear(); Input.touching = false;
            EventSystem.current.overUI = false;
            Advertisement.ready = false; AppLovin.preloaded = false; AppLovin.failLoads = InterstitialAd.failLoads = 0;
        }

        /// <summary>Removes every object not kept and builds the scene registered under that name.</summary>
        public static void Load(string name)
        {
            foreach (var g in objects.Where(g => !g.kept && g.transform.parent == null)) g.destroyed = true;
            objects.RemoveAll(g => g.Dead);
            touching.Clear();
            int kept = objects.Count;
            scene = name;
            scenes[name]();
            Awake(objects.Skip(kept).ToList());
        }

        internal static void Awake(IEnumerable<GameObject> made)
        {
            foreach (var b in made.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList()) if (b) Call(b, "Awake", null);
        }

        /// <summary>Runs one frame of dt seconds: Start, Update, due invokes, triggers, then removals and a pending load.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            var all = objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (var b in all)
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (var b in all) if (Live(b)) Call(b, "Update", null);
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.b) Call(i.b, i.method, null);
            }
            // Triggers come after Update and compare unrotated boxes; in Unity, trigger messages
            // come from the physics step before Update.
            Collide();
            foreach (var a in later.ToList()) { later.Remove(a); a(); }
            objects.RemoveAll(g => g.Dead);
            if (pending != null) { var s = pending; pending = null; Load(s); }
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static void Collide()
        {
            var cs = Objects.SelectMany(g => g.GetComponents<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if (cs[i].Overlaps(cs[j]) && now.Add((cs[i], cs[j])) && !touching.Contains((cs[i], cs[j])))
                    {
                        Trigger(cs[i], cs[j]);
                        Trigger(cs[j], cs[i]);
                    }
            touching = now;
        }

        static void Trigger(Collider self, Collider other)
        {
            if (self && other)
                foreach (var b in self.gameObject.GetComponents<MonoBehaviour>()) Call(b, "OnTriggerEnter", other);
        }

        internal static void Call(MonoBehaviour b, string method, object arg)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Console.WriteLine(e.InnerException);
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var g = new GameObject(original.name) { tag = original.tag };
            g.SetActive(original.activeSelf);
            g.transform.SetParent(parent);
            foreach (var c in original.components)
            {
                var n = c is Transform ? g.transform : g.Add(c.GetType());
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(n, f.GetValue(c));
            }
            foreach (var t in original.transform.children) Copy(t.gameObject, g.transform);
            return g;
        }
    }
}
