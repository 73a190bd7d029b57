// Stand-in for Unity (UnityEngine): the frame loop that plays the engine, and its input, time,
// log, layers and paths. The host (the example or a test) sets the input and time, then calls
// Host.Frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own frame loop: each frame calls Start once on components not started yet,
    /// then FixedUpdate, Update, the coroutines and LateUpdate.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
        static readonly HashSet<Component> started = new HashSet<Component>();

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                List<MonoBehaviour> behaviours = new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>());
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (behaviour && behaviour.enabled && started.Add(behaviour))
                    {
                        Call(behaviour, "Start");
                    }
                }
                CallAll(behaviours, "FixedUpdate");
                CallAll(behaviours, "Update");
                foreach (Coroutine coroutine in coroutines.ToArray())
                {
                    if (coroutine.resumeTime <= Time.time && (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy || !Step(coroutine)))
                    {
                        coroutines.Remove(coroutine);
                    }
                }
                CallAll(behaviours, "LateUpdate");

                Time.time += Time.deltaTime;
                Input.EndFrame();
                foreach (KeyValuePair<float, Object> pending in delayedDestroys.ToArray())
                {
                    if (pending.Key <= Time.time)
                    {
                        delayedDestroys.Remove(pending);
                        Object.Destroy(pending.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Destroys every object of the scene and its coroutines, for a new scene.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Object.Destroy(go);
            }
            coroutines.Clear();
            delayedDestroys.Clear();
        }

        static void CallAll(List<MonoBehaviour> behaviours, string method)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method);
                }
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield; false once it has ended.
        /// </summary>
        internal static bool Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeTime = wait == null ? 0 : Time.time + wait.seconds;
            return true;
        }

        /// <summary>
        /// Calls a message method such as Awake or Update, private or public, if the script has one.
        /// </summary>
        internal static void Call(Component component, string method)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    ((Action)Delegate.CreateDelegate(typeof(Action), component, info))();
                    return;
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; } = 0.02f;

        internal static float time { get; set; }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] heldLastFrame = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) { return held[button]; }

        public static bool GetMouseButtonDown(int button) { return held[button] && !heldLastFrame[button]; }

        public static bool GetMouseButtonUp(int button) { return !held[button] && heldLastFrame[button]; }

        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }

        /// <summary>
        /// Set by the host: a mouse button held down in this frame.
        /// </summary>
        public static void SetMouseButton(int button, bool down) { held[button] = down; }

        /// <summary>
        /// Set by the host: an axis for this frame ("Mouse X", "Mouse Y", "Mouse ScrollWheel").
        /// </summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void EndFrame()
        {
            Array.Copy(held, heldLastFrame, held.Length);
            axes.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }

        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }

    public static class Application
    {
        /// <summary>
        /// The build output folder, where the project's data is copied.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); } }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
    }

    public struct LayerMask
    {
        static readonly string[] builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static string[] layers;

        public int value { get; set; }

        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>
        /// Unity's built-in layers, and the user layers (8 on) named in ProjectSettings/TagManager.asset.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (layers == null)
            {
                layers = new string[32];
                builtinLayers.CopyTo(layers, 0);
                string path = Path.Combine(Application.dataPath, "ProjectSettings", "TagManager.asset");
                bool inLayers = false;
                int index = 0;
                foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                {
                    string text = line.Trim();
                    if (text.EndsWith(":"))
                    {
                        inLayers = text == "layers:";
                    }
                    else if (inLayers && text.StartsWith("-") && index < layers.Length)
                    {
                        if (index >= 8)
                        {
                            layers[index] = text.Substring(1).Trim();
                        }
                        index++;
                    }
                }
            }
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
        }
    }
}
