// Stand-in for the Unity engine: only the members that the game's scripts and the example call, so
// the scripts run under the .NET SDK. One list of objects stands in for the scene; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        // Scene loads here only record the index, so every object already survives them.
        public static void DontDestroyOnLoad(Object target) { }
        public static void DestroyImmediate(Object target) { GameObject.scene.Remove(target as GameObject); }
        public static T[] FindObjectsOfType<T>() where T : Object { return GameObject.scene.OfType<T>().ToArray(); }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// Only the flag changes here, while Unity also calls OnEnable or OnDisable and deactivates
        /// the children in the hierarchy.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // As the engine does, a new component gets its Awake call at once.
        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            Call(component, "Awake");
            return component;
        }
        /// <summary>
        /// A method name that no component has is skipped silently, while Unity's SendMessage logs
        /// an error by default when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName) {
            foreach (var component in components.ToArray()) Call(component, methodName);
        }
        static void Call(Component component, string methodName) {
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }

        /// <summary>
        /// Inactive objects are found here too, unlike Unity, where GameObject.Find returns only
        /// active objects.
        /// </summary>
        public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return scene.FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() {
            var found = GetComponent<T>();
            foreach (var child in transform.children) if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation;

        /// <summary>
        /// The old parent keeps this child in its list, unlike Unity, which moves the child to the
        /// new parent.
        /// </summary>
        public void SetParent(Transform parent) { parent.children.Add(this); }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    // Saved values are kept in memory for the run.
    public static class PlayerPrefs {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Time { public static float timeScale = 1; }
    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }
    public static class Application { public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); } }

    public class AudioSource : Component {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.UI {
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement {
    public struct Scene { public int buildIndex; }

    // Loading a scene only records and prints its build index.
    public static class SceneManager {
        static int loaded;
        public static void LoadScene(int sceneBuildIndex) {
            loaded = sceneBuildIndex;
            Console.WriteLine("Scene " + sceneBuildIndex + " loaded");
        }
        public static Scene GetActiveScene() { return new Scene { buildIndex = loaded }; }
    }
}
