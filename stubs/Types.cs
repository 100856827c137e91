// Stand-in for the engine's value types, clocks, input, prefs, audio, animation and physics parts (namespace
// UnityEngine), with the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Value types, clocks, prefs, audio and physics parts mostly hold plain data. Transform builds
    /// world values by adding its parent's offsets and angles directly. PlayerPrefs reads its file
    /// on first use and again only after its path is changed.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 step = target - current;
            float distance = step.magnitude;
            return distance <= maxDistanceDelta ? target : current + step * (maxDistanceDelta / distance);
        }

        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    /// <summary>Keeps the Euler angles it was made from.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => Euler(Vector3.zero);
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
        public static float Clamp01(float value) { return Clamp(value, 0, 1); }
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    /// <summary>Local position and angles under the parent; the world values add the parent's.</summary>
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        Vector3 localAngles;

        /// <summary>
        /// The local position is kept, so the world position jumps to the new parent's frame,
        /// unlike Unity's SetParent, which by default keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// The parent's rotation and scale neither turn nor stretch the local offset here, unlike
        /// Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 localEulerAngles { get { return localAngles; } set { localAngles = Wrap(value); } }
        /// <summary>
        /// Euler components are simply added, which matches Unity's rotation composition only when
        /// parent and child turn about the same single axis.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return parent == null ? localAngles : Wrap(parent.eulerAngles + localAngles); }
            set { localAngles = Wrap(parent == null ? value : value - parent.eulerAngles); }
        }
        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

        static Vector3 Wrap(Vector3 v)
        {
            return new Vector3((v.x % 360 + 360) % 360, (v.y % 360 + 360) % 360, (v.z % 360 + 360) % 360);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
        public static float timeSinceLevelLoad;
    }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>Loads at the end of the current frame, as the engine does.</summary>
        public static void LoadLevel(int index) { Engine.pendingScene = index; }
        public static void OpenURL(string url) { Debug.Log("Opened " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        static string last;

        /// <summary>Writes to the console, collapsing a message repeated on consecutive calls.</summary>
        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (text != last) Console.WriteLine(text);
            last = text;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Input
    {
        public static Vector3 acceleration;
    }

    /// <summary>Key and value pairs kept in a text file, written on every change.</summary>
    public static class PlayerPrefs
    {
        static string path = "prefs.txt";
        static Dictionary<string, string> values;

        public static string FilePath { get { return path; } set { path = value; values = null; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                        foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2))
                            values[pair[0]] = pair[1];
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key) { return Values.TryGetValue(key, out string value) ? value : ""; }
        public static int GetInt(string key) { return int.TryParse(GetString(key), out int value) ? value : 0; }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    public class AudioClip
    {
        public string name;
    }

    /// <summary>No device: a looping source only keeps its playing state, a one-shot clip is written out.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { if (!mute) Debug.Log("Sound: " + clip.name); }
    }

    /// <summary>No renderer: remembers the state it was told to play.</summary>
    public class Animator : Component
    {
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// The box never turns or scales with its transform, unlike Unity's BoxCollider.
        /// </summary>
        public Vector3 size = Vector3.one;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class HideInInspector : Attribute { }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
