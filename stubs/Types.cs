// Stand-in for the game engine's value types, services and components that the scripts call.
// Components keep what the scripts set on them; nothing is drawn, played or simulated, and what
// would reach the player's screen or speakers is printed instead.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        internal Quaternion normalized
        {
            get
            {
                float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
                return n == 0 ? identity : new Quaternion(x / n, y / n, z / n, w / n);
            }
        }
    }

    public enum KeyCode { None, U }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    /// <summary>
    /// deltaTime is the frame's length times timeScale; the unscaled values ignore timeScale.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        /// <summary>
        /// Both bounds are included.
        /// </summary>
        public static float Range(float min, float max) => min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min);

        public static int RandomRange(int min, int max) => Range(min, max);
    }

    /// <summary>
    /// What the host set for this frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition => Host.mousePosition;

        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && Host.mouseUp;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && Host.key == key;
    }

    public static class Screen
    {
        public static int width => Host.screenWidth;
        public static int height => Host.screenHeight;
    }

    /// <summary>
    /// Saved values, kept in the host's file so that they outlive the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> Read() =>
            File.Exists(Host.prefsFile) ? File.ReadAllLines(Host.prefsFile).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

        static void Write(string key, string value)
        {
            Dictionary<string, string> all = Read();
            all[key] = value;
            File.WriteAllLines(Host.prefsFile, all.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static float GetFloat(string key, float defaultValue) => Read().TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetInt(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Write(key, value.ToString("R", CultureInfo.InvariantCulture));

        public static void DeleteAll() => File.Delete(Host.prefsFile);
    }

    /// <summary>
    /// The player settings come from the host; an opened address is printed.
    /// </summary>
    public static class Application
    {
        public static string companyName => Host.companyName;
        public static string productName => Host.productName;
        public static string bundleIdentifier => Host.bundleIdentifier;

        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// A blank image.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Prints the name of the sound object that plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("[sound] " + name);
    }

    /// <summary>
    /// Nothing is animated: parameters are taken and dropped.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetFloat(string name, float value)
        {
        }

        public void SetBool(string name, bool value)
        {
        }
    }

    /// <summary>
    /// Keeps what the scripts set and the forces they add; nothing moves it.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public RigidbodyType2D bodyType;
        public Vector2 centerOfMass;
        public Vector2 force;
        public float torque;

        public void AddForce(Vector2 force) => this.force = this.force + force;

        public void AddTorque(float torque) => this.torque += torque;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveListener(UnityAction call) => calls.RemoveAll(c => c == call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList()) call();
        }
    }
}
