// A plain stand-in for the Unity engine, not the engine: the player loop that the host drives one
// frame at a time, the scene list (Unity's build settings), time, input, the log and quitting.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The builders that the host registers under the scene names.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static string pendingScene;
        static bool building;
        static float fixedTime;
        const float fixedDeltaTime = 0.02f;

        public static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToArray();

        /// <summary>Destroys the current scene's objects and builds the named one.</summary>
        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError($"Scene '{name}' is not in the build settings");
                return;
            }
            foreach (var o in objects) Kill(o);
            objects.Clear();
            invokes.Clear();
            building = true;
            try { build(); }
            finally { building = false; }
            AwakeActive();
        }

        /// <summary>Awake for components on active objects that have not had it yet.</summary>
        internal static void AwakeActive()
        {
            if (building) return;
            Each(b => !b.awoken, b => { b.awoken = true; Call(b, "Awake"); });
        }

        /// <summary>Runs one frame of the given length; true when a scene was loaded at its end.</summary>
        public static bool Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // A frame's length is not exact in binary, so an invoke due within a hair of now is due.
            foreach (var due in invokes.Where(i => i.due <= Time.time + 1e-4).ToArray())
            {
                invokes.Remove(due);
                if (due.target) Call(due.target, due.method, true);
            }
            Each(b => b.awoken && !b.started, b => { b.started = true; Call(b, "Start"); });
            Each(b => b.started, b => Call(b, "Update"));
            for (fixedTime += Time.deltaTime; fixedTime >= fixedDeltaTime - 1e-5f; fixedTime -= fixedDeltaTime)
            {
                Each(b => b.started, b => Call(b, "FixedUpdate"));
                foreach (var body in Active().SelectMany(o => o.components).OfType<Rigidbody2D>())
                    body.transform.position += (Vector3)(body.linearVelocity * fixedDeltaTime);
            }
            foreach (var o in toDestroy) Kill(o);
            objects.RemoveAll(o => o.destroyed);
            toDestroy.Clear();
            if (pendingScene == null) return false;
            var name = pendingScene;
            pendingScene = null;
            Load(name);
            return true;
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is GameObject go)
                foreach (var child in objects.Where(c => c.IsUnder(go))) { child.destroyed = true; child.components.ForEach(c => c.destroyed = true); }
        }

        static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
        {
            foreach (var o in Active())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
                    if (o.activeInHierarchy && !b.destroyed && when(b)) act(b);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a method found by name, private ones too; an exception is logged, as Unity does.</summary>
        internal static void Call(MonoBehaviour target, string name, bool required = false)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method == null)
            {
                if (required) Debug.LogError($"Invoke: {key.Item1.Name}.{name} not found");
                return;
            }
            try { method.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        internal static double time;
    }

    public enum KeyCode { None, Space, E, F, H, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

    /// <summary>Set by the host for each frame.</summary>
    public static class Input
    {
        public static KeyCode down;
        public static float horizontal, vertical;

        public static bool GetKeyDown(KeyCode key) => key == down;

        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => horizontal,
            "Vertical" => vertical,
            _ => throw new ArgumentException($"Input axis {axisName} is not set up"),
        };
    }

    public static class Application
    {
        /// <summary>Ends the host's loop.</summary>
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>The player's log: one line each on standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.pendingScene = sceneName;
    }
}
