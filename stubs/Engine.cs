// Stand-in for the game engine's scene objects and player loop (namespace UnityEngine): game objects with
// components, a frame loop that calls Awake, Start, Update, due Invokes and overlap events, and scene loading
// by build index from the builders the host registers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a small player loop over one flat list of objects. Frame advances the clocks, then
    /// calls Awake and Start on new behaviours and Update on started ones. It then runs due Invokes
    /// and box overlap events, and loads any scene asked for during the frame. Unlike Unity,
    /// overlap events are found once per frame after Update rather than on a fixed physics step
    /// before it. The loop itself sends no OnEnable, OnDisable, Stay or Exit messages.
    /// </summary>
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                Attach((Component)Activator.CreateInstance(type));
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) { activeSelf = value; }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Children on inactive objects are searched too, unlike Unity, whose default skips
        /// components on inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : found;
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        /// <summary>
        /// Uses the short type name, where Unity prints the namespace-qualified one.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((Time.time + time, this, methodName));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>The host's side of the engine: scenes by build index and one frame of the player loop.</summary>
    public static class Engine
    {
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static bool QuitRequested;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static int? pendingScene;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Builds a scene at once, dropping every object of the one before.</summary>
        public static void LoadScene(int index)
        {
            objects = new List<GameObject>();
            invokes.Clear();
            contacts.Clear();
            Application.loadedLevel = index;
            Time.timeSinceLevelLoad = 0;
            Scenes[index]();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            StartNew();
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.started) Call(behaviour, "Update");
            for (var due = NextDue(); due != null; due = NextDue())
            {
                invokes.Remove(due.Value);
                if (due.Value.target.gameObject.activeInHierarchy) Call(due.Value.target, due.Value.method);
            }
            StartNew();
            Overlaps();
            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                LoadScene(index);
                StartNew();
            }
        }

        static (float time, MonoBehaviour target, string method)? NextDue()
        {
            var due = invokes.Where(i => i.time <= Time.time && objects.Contains(i.target.gameObject)).OrderBy(i => i.time).ToList();
            return due.Count > 0 ? due[0] : null;
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void StartNew()
        {
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
            {
                if (!behaviour.gameObject.activeInHierarchy) continue;
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        static void Call(Component target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            if (info == null) return;
            try { info.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        /// <summary>Box overlap of active colliders on world positions; each new contact calls the scripts of both objects once.</summary>
        static void Overlaps()
        {
            // A contact is reported even with no Rigidbody on either object, whereas Unity sends
            // these messages only when one of them has a Rigidbody.
            List<Collider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Related(a.transform, b.transform) || !Overlap(a, b)) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Send(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            contacts = touching;
        }

        static void Send(Collider collider, string method, object argument)
        {
            foreach (MonoBehaviour behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, method, argument);
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }
    }
}
