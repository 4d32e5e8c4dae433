// Stand-in for the Unity engine, not Unity itself: only the members the game's scripts call,
// plus EngineLoop, which plays the scene's frames the way the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N3 = System.Numerics.Vector3;
using NQ = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() =>
            SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity's SetActive also sends OnEnable and OnDisable to the
        /// object's behaviours, and this stub never calls them.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) =>
            SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) =>
            SceneManager.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= EngineLoop.Call(b, methodName);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) return default;
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>
        /// A plain field with no link to the parent, so moving a parent leaves its children where
        /// they are; in Unity, position is in world space and follows the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add((this, methodName, Time.now + time));
        public bool IsInvoking(string methodName) => EngineLoop.invokes.Any(i => i.b == this && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Camera : Behaviour { }
    public class Rigidbody : Component { public bool isKinematic; }
    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// Only records the clip so that tests can check what was played; no sound plays, unlike in
        /// Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public struct Vector3
    {
        internal N3 v;
        public Vector3(float x, float y, float z) { v = new N3(x, y, z); }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static float Distance(Vector3 a, Vector3 b) => N3.Distance(a.v, b.v);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float d = Distance(current, target);
            return d <= maxDistanceDelta ? target : new Vector3 { v = current.v + (target.v - current.v) * (maxDistanceDelta / d) };
        }
    }

    public struct Quaternion
    {
        NQ q;
        public static Quaternion identity => new Quaternion { q = NQ.Identity };
        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion { q = NQ.CreateFromAxisAngle(N3.Normalize(axis.v), angle * MathF.PI / 180f) };
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color blue => new Color { b = 1, a = 1 };
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so the values are lost when the process ends; Unity's PlayerPrefs
        /// are saved between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out var v) ? (float)v : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // What was drawn in the last frame's gizmo pass.
    public static class Gizmos
    {
        public static Color color;
        public static readonly List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
        public static readonly List<(Vector3 center, float radius)> spheres = new List<(Vector3, float)>();
        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to));
        public static void DrawWireSphere(Vector3 center, float radius) => spheres.Add((center, radius));
    }

    // The engine's part: one call to Frame plays one frame of the loaded scene.
    public static class EngineLoop
    {
        public const float Step = 0.02f;
        internal static readonly List<(MonoBehaviour b, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();

        public static void Play(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / Step); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            SceneManager.LoadPending();
            Time.deltaTime = Step * Time.timeScale;
            Time.now += Time.deltaTime;
            for (bool any = true; any;)
            {
                any = false;
                foreach (var b in Behaviours().Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
                {
                    b.started = any = true;
                    Call(b, "Start");
                }
            }
            Gizmos.lines.Clear();
            Gizmos.spheres.Clear();
            // OnDrawGizmos runs here in every played frame, after the lists are cleared so they
            // hold only this frame's drawing; Unity calls it only in the editor.
            foreach (var b in Behaviours().Where(b => b.gameObject.activeInHierarchy)) Call(b, "OnDrawGizmos");
            foreach (var b in Behaviours().Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy)) Call(b, "Update");
            var due = invokes.Where(i => i.due <= Time.now).OrderBy(i => i.due).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var (b, method, _) in due)
                if (!Call(b, method))
                    Debug.Log("Trying to Invoke method: " + b.GetType().Name + "." + method + " couldn't be called.");
        }

        static List<MonoBehaviour> Behaviours() =>
            SceneManager.objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Calls a message method by name, private ones too; false when the behaviour has none.
        internal static bool Call(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m == null) return false;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            return true;
        }
    }
}
