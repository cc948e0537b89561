// A plain stand-in for the Unity engine, which can't run here: only the members that src/ calls.
// Nothing is drawn and no sound is played: the plain state is kept, and a sound or an animation
// writes a line to the console instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeFieldAttribute : Attribute { }

    public enum KeyCode { Escape }

    public struct Vector3 { public float x; }

    public class Sprite { public string name; }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        // Made by the host, as a scene file makes it: the object belongs to the scene now loaded.
        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform.gameObject = this;
            transform.parent = parent?.transform;
            parent?.transform.children.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Like Unity, an inactive object and its children are skipped.
        public T GetComponentInChildren<T>() where T : Component =>
            !activeInHierarchy ? null : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform
    {
        public GameObject gameObject { get; internal set; }
        public Vector3 position;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        // Runs to the first yield now; the frame loop steps it from the next frame on.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.routines.Add((this, routine));
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Animator : Component
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
            Console.WriteLine("animation: " + gameObject.name + " " + stateName);
        }
    }

    public class Animation : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("animation: " + gameObject.name);
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + gameObject.name);
        }
    }

    public class TextGenerator { public int fontSizeUsedForBestFit; }

    public class Canvas
    {
        // No layout here: a text's best-fit size stays its own fontSize.
        public static void ForceUpdateCanvases() { }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    // What the host set for this frame; the frame loop clears it.
    public static class Input
    {
        public static int touchCount { get; internal set; }
        internal static bool mouseUp;
        internal static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        // A scene is in the build when the host can make it.
        public static bool CanStreamedLevelBeLoaded(string levelName) => Engine.scenes(levelName) != null;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal string scene;
    }
}
