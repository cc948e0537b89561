// A plain stand-in for the part of Unity that runs the game: the frame loop, scene loads and the
// input of a frame. The host (example/, tests/) drives it, as Unity itself would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The build settings: a scene's name by its build index.
        public static string[] scenesInBuild = { };
        // The host's part: what makes the named scene's objects, or null where there is no such scene.
        public static Func<string, Action> scenes;
        public static string scene;
        public static double time;
        public static readonly List<GameObject> objects = new List<GameObject>();
        // A scene load was asked for and is carried out on the next frame.
        public static bool loading => pending != null;

        internal static string pending;
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();

        public static void DontDestroyOnLoad(GameObject target)
        {
            kept.Add(target);
            foreach (var child in target.transform.children)
                DontDestroyOnLoad(child.gameObject);
        }

        // Mouse button 0 released with that many touches (1 for a finger, 0 for the mouse), for the next frame.
        public static void Tap(int touches = 1)
        {
            Input.touchCount = touches;
            Input.mouseUp = true;
        }

        public static void KeyDown(KeyCode key) => Input.keyDown = key;

        public static void Frame(float seconds = 0.1f)
        {
            if (pending != null)
                Load();
            var waiting = routines.ToList();
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours())
                Call(b, "Update");
            time = Math.Round(time + seconds, 4);
            foreach (var load in loads.ToList())
            {
                load.progress = Math.Min(1, load.progress + 0.25f);
                if (load.progress < 1)
                    continue;
                load.isDone = true;
                loads.Remove(load);
                pending = load.scene;
            }
            foreach (var due in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                Call(due.owner, due.method);
            }
            foreach (var r in waiting.Where(routines.Contains))
                if (!r.routine.MoveNext())
                    routines.Remove(r);
            ClearInput();
        }

        public static void Reset()
        {
            objects.Clear();
            kept.Clear();
            invokes.Clear();
            routines.Clear();
            loads.Clear();
            PlayerPrefs.ints.Clear();
            pending = scene = null;
            time = 0;
            ClearInput();
        }

        static void ClearInput()
        {
            Input.touchCount = 0;
            Input.mouseUp = false;
            Input.keyDown = null;
        }

        // Every object but those kept goes, and with it its Invokes and coroutines.
        static void Load()
        {
            var name = pending;
            pending = null;
            var make = scenes(name);
            if (make == null)
            {
                Console.WriteLine("scene " + name + " couldn't be loaded: it is not in the build");
                return;
            }
            Console.WriteLine("scene: " + name);
            objects.RemoveAll(o => !kept.Contains(o));
            invokes.RemoveAll(i => !kept.Contains(i.owner.gameObject));
            routines.RemoveAll(r => !kept.Contains(r.owner.gameObject));
            scene = name;
            make();
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
