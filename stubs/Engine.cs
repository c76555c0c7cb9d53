// Stand-in for the game engine's scene: objects, components, transforms, messages and scene loads.
// There is no rendering, sound or physics simulation; the host (Host below) runs the frames and
// reports the contacts that the physics would find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine keeps. A destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its children and components into the scene; references to parts of
        /// the original are pointed at the same parts of the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Host.Copy(original, null, map);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type type = c.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out Object part)) f.SetValue(c, part);
                        if (value is Array array)
                        {
                            array = (Array)array.Clone();
                            for (int i = 0; i < array.Length; i++)
                            {
                                if (array.GetValue(i) is Object e && map.TryGetValue(e, out part)) array.SetValue(part, i);
                            }
                            f.SetValue(c, array);
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Enable(copy);
            return copy;
        }

        /// <summary>
        /// Destroys a GameObject with its children at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Host.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, prefab, kept;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Host.scene.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> Subtree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Subtree()));

        /// <summary>
        /// Adds a component; it is woken at once on an active object of a running scene.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.go = this;
            components.Add(c);
            if (Host.Live(this) && activeInHierarchy) Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => Subtree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            List<GameObject> wasActive = Subtree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            if (!Host.Live(this)) return;
            if (value) Host.Enable(this);
            else foreach (GameObject g in wasActive) Host.Disable(g);
        }

        public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();

        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        public bool CompareTag(string tag) => go.CompareTag(tag);

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Position is the parent's position plus localPosition; parents add no rotation or scale, so
    /// rotation and localRotation are one value, normalised when it is set.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        Quaternion rot = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation { get => rot; set => rot = value.normalized; }

        public Quaternion localRotation { get => rot; set => rot = value.normalized; }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }

    /// <summary>
    /// The host program's part of the engine: it sets the input, the screen and the player settings,
    /// registers what builds each scene, runs frames and reports the contacts that physics would find.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static bool building;

        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp;
        public static KeyCode key;
        public static int screenWidth = 1024, screenHeight = 768;
        public static string companyName = "", productName = "", bundleIdentifier = "";
        public static string prefsFile = "PlayerPrefs.txt";

        /// <summary>
        /// The live objects of the scene, in creation order.
        /// </summary>
        public static IReadOnlyList<GameObject> objects => scene;

        /// <summary>
        /// The components of an object, as the engine's inspector would list them.
        /// </summary>
        public static IReadOnlyList<Component> Components(GameObject g) => g.components;

        public static void RegisterScene(int index, Action build) => builders[index] = build;

        /// <summary>
        /// Takes a built object and its children out of the scene: it gets no messages, is never
        /// found, and Instantiate copies it.
        /// </summary>
        public static GameObject Prefab(GameObject original)
        {
            foreach (GameObject g in original.Subtree())
            {
                scene.Remove(g);
                g.prefab = true;
            }
            return original;
        }

        internal static bool Live(GameObject g) => !building && !g.prefab && !g.destroyed;

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene registered for the
        /// index, then wakes its active objects.
        /// </summary>
        internal static void Load(int index)
        {
            foreach (GameObject g in scene.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
            int first = scene.Count;
            building = true;
            try { builders[index](); }
            finally { building = false; }
            foreach (GameObject g in scene.Skip(first).Where(g => g.transform.parent == null).ToList()) Enable(g);
        }

        /// <summary>
        /// Runs one frame: trigger stays (none while time is stopped, as physics does not step), then
        /// Start and Update of every enabled script on an active object in creation order, then the
        /// frame's destroys.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            contacts.RemoveAll(c => !Touching(c.Item1, c.Item2));
            List<(Collider2D, Collider2D)> stays = Time.timeScale == 0 ? new() : contacts.ToList();
            foreach ((Collider2D a, Collider2D b) in stays)
            {
                Tell(a.gameObject, "OnTriggerStay2D", b);
                Tell(b.gameObject, "OnTriggerStay2D", a);
            }
            foreach (MonoBehaviour m in scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (m.destroyed || !m.enabled || !m.gameObject.activeInHierarchy) continue;
                if (!m.started)
                {
                    m.started = true;
                    Send(m, "Start");
                }
                Send(m, "Update");
            }
            Flush();
            mouseDown = mouseUp = false;
            key = KeyCode.None;
        }

        /// <summary>
        /// Reports that two enabled colliders on active objects touch: OnTriggerEnter2D goes to the
        /// scripts of both objects, then OnTriggerStay2D every later frame while they still touch.
        /// While time is stopped physics does not step, and a contact sends nothing.
        /// </summary>
        public static void Touch(Collider2D a, Collider2D b)
        {
            if (!Touching(a, b) || Time.timeScale == 0) return;
            contacts.Add((a, b));
            Tell(a.gameObject, "OnTriggerEnter2D", b);
            Tell(b.gameObject, "OnTriggerEnter2D", a);
            Flush();
        }

        static bool Touching(Collider2D a, Collider2D b) =>
            a != null && b != null && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy;

        static void Tell(GameObject g, string message, Collider2D other)
        {
            foreach (Component c in g.components.ToList()) Send(c, message, other);
        }

        static void Send(Component c, string message, params object[] args)
        {
            MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
        }

        /// <summary>
        /// Sends Awake (the first time) and OnEnable to the components of every active object under g.
        /// </summary>
        internal static void Enable(GameObject g)
        {
            foreach (GameObject part in g.Subtree().Where(p => p.activeInHierarchy).ToList())
            {
                foreach (Component c in part.components.ToList()) Wake(c);
            }
        }

        internal static void Disable(GameObject g)
        {
            foreach (Component c in g.components.ToList())
            {
                if (c.awoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = g;
            map[original.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.rotation = original.transform.rotation;
            g.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Skip(1))
            {
                Component k = c.Clone();
                k.awoken = k.started = false;
                k.go = g;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children.ToList()) Copy(child.gameObject, g.transform, map);
            return g;
        }

        static void Flush()
        {
            List<Object> now = doomed.ToList();
            doomed.Clear();
            foreach (GameObject g in now.OfType<GameObject>()) Kill(g);
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed || g.prefab) return;
            List<GameObject> parts = g.Subtree().ToList();
            foreach (GameObject part in parts.Where(p => p.activeInHierarchy).ToList()) Disable(part);
            g.transform.parent?.children.Remove(g.transform);
            foreach (GameObject part in parts)
            {
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
                scene.Remove(part);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
    }
}
