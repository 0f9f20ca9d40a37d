// Stand-in for the Unity engine: the frame loop that calls the scripts' messages, with time, keyboard
// input, logging and scene loading. Engine is this stand-in's own: the host calls it to step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour behaviour; public string method; public float left; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject go, float left)> destroys = new List<(GameObject, float)>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The view rectangle: a sprite whose position leaves it gets OnBecameInvisible.</summary>
        public static Vector2 viewMin = new Vector2(-1e6f, -1e6f), viewMax = new Vector2(1e6f, 1e6f);
        public static string scene;
        public static bool quit;

        /// <summary>Makes an object a template that runs nothing until it is instantiated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>The active objects of the scene, in the order they were made.</summary>
        public static List<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();

        internal static IEnumerable<GameObject> ChildrenOf(GameObject go) => objects.Where(o => o.transform.parent == go.transform).ToList();

        /// <summary>Empties the world, as at the start of the program.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            destroys.Clear(); invokes.Clear(); routines.Clear();
            Physics2D.Reset();
            Input.Next(new KeyCode[0]);
            Time.timeScale = 1;
            SceneManager.pending = null;
            viewMin = new Vector2(-1e6f, -1e6f); viewMax = new Vector2(1e6f, 1e6f);
            quit = false;
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes, and the scene is built.</summary>
        static void Load(string name)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyNow(go);
            Physics2D.Reset();
            scene = name;
            SceneManager.scenes[name]();
        }

        /// <summary>One frame of 0.02 s game time, with these keys held.</summary>
        public static void Frame(params KeyCode[] keys)
        {
            LoadPending();
            Input.Next(keys);
            Time.deltaTime = 0.02f * Time.timeScale;
            Awaken(objects);
            foreach (var b in Behaviours().Where(b => !b.started && b.enabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate", true);
                Physics2D.Step(Time.deltaTime);
            }
            Broadcast("Update", true);
            foreach (var timer in invokes.ToList())
            {
                if (timer.behaviour.destroyed) invokes.Remove(timer);
                else if ((timer.left -= Time.deltaTime) <= 0)
                {
                    invokes.Remove(timer);
                    Send(timer.behaviour, timer.method);
                }
            }
            foreach (var step in routines.ToList())
                if (step.behaviour.destroyed || !step.routine.MoveNext()) routines.Remove(step);
            Broadcast("LateUpdate", true);
            foreach (var sprite in Active().Select(o => o.GetComponent<SpriteRenderer>()).Where(s => s != null))
            {
                var p = sprite.transform.position;
                bool inside = p.x >= viewMin.x && p.x <= viewMax.x && p.y >= viewMin.y && p.y <= viewMax.y;
                if (sprite.inView == true && !inside) SendTo(sprite.gameObject, "OnBecameInvisible");
                sprite.inView = inside;
            }
            foreach (var due in destroys.ToList())
            {
                destroys.Remove(due);
                if (due.left <= 0) DestroyNow(due.go);
                else destroys.Add((due.go, due.left - Time.deltaTime));
            }
            LoadPending();
        }

        /// <summary>Calls NAME() on every active behaviour that has it, as a UI button does; a scene it loads comes with the next frame.</summary>
        public static void Click(string name) => Broadcast(name);

        static void LoadPending()
        {
            var name = SceneManager.pending;
            SceneManager.pending = null;
            if (name != null) Load(name);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in ChildrenOf(go)) DestroyNow(child);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> from = null) =>
            (from ?? objects).Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake on every behaviour of these objects that has not had it, before any Start.</summary>
        internal static void Awaken(IEnumerable<GameObject> from)
        {
            foreach (var b in Behaviours(from).Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        static void Broadcast(string message, bool startedOnly = false)
        {
            foreach (var b in Behaviours().Where(b => b.started || !startedOnly)) Send(b, message);
        }

        internal static void SendTo(GameObject go, string message, object argument = null)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, argument);
        }

        /// <summary>Calls a message found by name, whatever its access; a script's exception is logged and play goes on.</summary>
        static void Send(MonoBehaviour b, string message, object argument = null)
        {
            if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return;
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, W, J, K, L, R, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Next(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        /// <summary>Horizontal: +1 for D or RightArrow, -1 for A or LeftArrow, with no smoothing.</summary>
        public static float GetAxis(string axisName) =>
            (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>This stand-in's own: registers the code that builds a scene.</summary>
        public static void Add(string name, Action build) => scenes[name] = build;

        /// <summary>Loads at the end of the frame the scene named by the last part of a path.</summary>
        public static void LoadScene(string sceneName)
        {
            var name = sceneName.Split('/').Last();
            if (scenes.ContainsKey(name)) pending = name;
            else Console.WriteLine($"Scene '{sceneName}' couldn't be loaded: it is not registered.");
        }
    }
}
