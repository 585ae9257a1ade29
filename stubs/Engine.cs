// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Transform and
// MonoBehaviour as the game's scripts call them. The player loop that drives them is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Player.Copy(original, null); }
        /// <summary>
        /// The rotation argument is ignored, since Quaternion here holds no value. Unity sets the
        /// copy's rotation from it.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Player.Copy(original, position); }
        public static void Destroy(Object o) { if (o) Player.destroyQueue.Add(o); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool prefab;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, even one not under a canvas. Unity gives a
            // plain Transform to objects created in code.
            transform = new RectTransform();
            Attach(transform);
            Player.objects.Add(this);
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }
        internal GameObject root { get { var t = transform; while (t.parent != null) t = t.parent; return t.gameObject; } }
        internal bool inScene { get { return !destroyed && !root.prefab; } }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Player.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Player.Added(c);
            return c;
        }
        public T GetComponent<T>()
        {
            foreach (var c in components) if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public static GameObject Find(string name) { return Player.Find(name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position is the parent's world position plus localPosition, so a parent's
            // scale and rotation have no effect. Unity's Transform applies both.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }
        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Player.StopCoroutines(this); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal long due;
    }

    public class WaitForSeconds
    {
        internal readonly long ms;
        public WaitForSeconds(float seconds) { ms = (long)Math.Round(seconds * 1000.0); }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.output.Add(message == null ? "Null" : message.ToString()); }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts the fixed 100 ms of Player, so this is always 0.1 s. Unity gives the
        /// measured time of the last frame.
        /// </summary>
        public static float deltaTime { get { return Player.FrameMs / 1000f; } }
    }

    public static class Application
    {
        /// <summary>
        /// English unless a host assigns another value. Unity's property is read-only and reports
        /// the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static void Quit() { Player.quit = true; }
        public static void LoadLevel(int index) { Player.pendingLoad = index; }
    }

    public enum SystemLanguage { English, Vietnamese, French }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this in-memory dictionary and are gone when the process ends.
        /// Unity's PlayerPrefs persist them, and Unity has no Peek.
        /// </summary>
        static readonly Dictionary<string, object> keys = new Dictionary<string, object>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return keys.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return keys.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return keys.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { keys[key] = value; }
        public static void SetFloat(string key, float value) { keys[key] = value; }
        public static void SetString(string key, string value) { keys[key] = value; }
        public static bool HasKey(string key) { return keys.ContainsKey(key); }
        public static void DeleteKey(string key) { keys.Remove(key); }
        public static void DeleteAll() { keys.Clear(); }
        public static object Peek(string key) { return keys.TryGetValue(key, out var v) ? v : null; }
    }
}

namespace AOT
{
    internal static class AotPlaceholder { }
}

namespace UnityEngine.SceneManagement
{
    internal static class ScenePlaceholder { }
}
