// Stand-in for the Unity engine (the host program, which no registry serves): objects, components,
// the lifecycle messages, coroutines and the frame loop, run by EngineLoop.RunFrame. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// No equality operators are defined here, so a destroyed object does not compare equal to
    /// null, unlike Unity, whose == reports a destroyed object as null.
    /// </summary>
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<object, object>();
            GameObject copy = GameObject.Copy(original as GameObject ?? (original as Component).gameObject, null, map);
            foreach (var component in map.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value != null && map.TryGetValue(value, out object mapped))
                            field.SetValue(component, mapped);
                        else if (value is Array array)
                        {
                            // An array that holds parts of the copied object gets its own copy.
                            var remapped = (Array)array.Clone();
                            bool changed = false;
                            for (int i = 0; i < array.Length; i++)
                                if (array.GetValue(i) is object element && map.TryGetValue(element, out object m)) { remapped.SetValue(m, i); changed = true; }
                            if (changed) field.SetValue(component, remapped);
                        }
                    }
                }
            }
            if (copy.activeInHierarchy) copy.Wake();
            return (T)map[original];
        }

        /// <summary>
        /// Destruction takes effect at once and sends neither OnDisable nor OnDestroy, whereas
        /// Unity defers it to the end of the frame and sends both messages.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component) { component.gameObject.components.Remove(component); MonoBehaviour.StopAll(component); return; }
            var gameObject = (GameObject)obj;
            gameObject.transform.parent = null;
            foreach (GameObject each in gameObject.Hierarchy())
            {
                each.destroyed = true;
                GameObject.scene.Remove(each);
                foreach (var c in each.components) MonoBehaviour.StopAll(c);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            this.transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            this.transform.gameObject = this;
            this.components.Add(this.transform);
            scene.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Wake();
            else if (was && !activeInHierarchy)
                foreach (var behaviour in Hierarchy().SelectMany(g => g.components).OfType<Behaviour>())
                {
                    if (behaviour.enabled) EngineLoop.Send(behaviour, "OnDisable");
                    MonoBehaviour.StopAll(behaviour);
                }
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
        }

        // Awake (once) then OnEnable for every enabled behaviour that is now active.
        internal void Wake()
        {
            foreach (GameObject g in Hierarchy().Where(g => g.activeInHierarchy).ToArray())
                foreach (Component c in g.components.ToArray()) c.Wake();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (activeInHierarchy) component.Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() =>
            Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            // The copy keeps the original's name unchanged, where Unity appends "(Clone)" to it.
            var copy = new GameObject(original.name) { active = original.active, tag = original.tag };
            copy.components.Clear();
            map[original] = copy;
            foreach (Component c in original.components)
            {
                var clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
                if (c is Transform) copy.transform = (Transform)clone;
            }
            copy.transform.parent = parent;
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal bool awoken;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        internal virtual Component Clone() { var c = (Component)MemberwiseClone(); c.awoken = false; return c; }
        internal virtual void Wake() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy && awoken) EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal override Component Clone() { var c = (Behaviour)base.Clone(); c.started = false; return c; }

        internal override void Wake()
        {
            if (!awoken) { awoken = true; EngineLoop.Send(this, "Awake"); }
            if (isEnabled && gameObject.activeInHierarchy) EngineLoop.Send(this, "OnEnable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// A coroutine starts here even when its object is inactive, while Unity logs an error and
        /// runs nothing in that case.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            EngineLoop.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) { foreach (var c in EngineLoop.coroutines.Where(c => c.routine == routine)) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        internal static void StopAll(Component owner) { foreach (var c in EngineLoop.coroutines.Where(c => c.owner == owner)) c.done = true; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            // Changing the parent keeps the local position and rotation, so the world pose moves
            // with the new parent, unlike Unity, whose parent setter and SetParent keep the world
            // pose by default.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public void SetParent(Transform p) => parent = p;
        internal override Component Clone() { var t = (Transform)base.Clone(); t.children = new List<Transform>(); t.parentTransform = null; return t; }
        public Transform GetChild(int index) => children[index];

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 position
        {
            // No scale enters the world position in this stub, whereas Unity applies the parents'
            // scale as well.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        // Turns by the Euler angles in local space, as Unity's Transform.Rotate(Vector3) does.
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object wait;
        int waitFrame;
        float waitUntil;

        internal bool Ready(bool endOfFrame)
        {
            if (done || owner.destroyed || owner.gameObject.destroyed) return false;
            switch (wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                // WaitForSeconds is measured in real time here, not in Unity's scaled game time.
                case WaitForSeconds _: return !endOfFrame && Time.realtimeSinceStartup >= waitUntil;
                case CustomYieldInstruction custom: return !endOfFrame && !custom.keepWaiting;
                case Coroutine nested: return !endOfFrame && nested.done;
                default: return !endOfFrame && Time.frameCount > waitFrame;
            }
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
                return;
            }
            wait = routine.Current;
            waitFrame = Time.frameCount;
            if (wait is WaitForSeconds seconds) waitUntil = Time.realtimeSinceStartup + seconds.seconds;
            if (wait is IEnumerator nested && !(wait is CustomYieldInstruction)) wait = owner.StartCoroutine(nested);
        }
    }

    // Runs the frames: Start and Update, coroutines, camera rendering, end-of-frame coroutines,
    // paced at Application.targetFrameRate.
    public static class EngineLoop
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        public static bool QuitRequested { get; internal set; }

        internal static void Send(object target, string message)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = target.GetType(); type != null && method == null; type = type.BaseType)
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            try { method?.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static IEnumerable<Behaviour> ActiveBehaviours() =>
            GameObject.scene.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<Behaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy);

        public static void RunFrame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (Behaviour b in ActiveBehaviours())
                if (!b.started) { b.started = true; Send(b, "Start"); }
            // Only Start and Update are sent each frame, whereas Unity also sends LateUpdate and
            // FixedUpdate.
            foreach (Behaviour b in ActiveBehaviours()) Send(b, "Update");
            StepCoroutines(false);
            foreach (Camera camera in ActiveBehaviours().OfType<Camera>()) camera.Render();
            StepCoroutines(true);
            coroutines.RemoveAll(c => c.done);
            Time.Pace();
        }

        // Runs frames for the given seconds of real time.
        public static void Run(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            do RunFrame(); while (Time.realtimeSinceStartup < end);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready(endOfFrame)) c.Step();
        }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float frameStart;
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

        internal static void BeginFrame()
        {
            float now = realtimeSinceStartup;
            // deltaTime is unscaled real time with no upper limit here, while Unity scales it by
            // Time.timeScale and caps it at Time.maximumDeltaTime.
            deltaTime = frameCount == 0 ? 0 : now - frameStart;
            frameStart = now;
            frameCount++;
        }

        internal static void Pace()
        {
            if (Application.targetFrameRate <= 0) return;
            double left = frameStart + 1.0 / Application.targetFrameRate - realtimeSinceStartup;
            if (left > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(left));
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "VelsaTra");
        static bool cancelQuit;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        /// <summary>
        /// Always LinuxPlayer, whatever machine runs it, unlike Unity, which reports the platform
        /// it is actually running on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;

        // Settable in the stand-in, so that a run can keep its PlayerPrefs and files elsewhere.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; PlayerPrefs.Load(); }
        }

        // Sends OnApplicationQuit to the behaviours and quits unless one of them calls CancelQuit.
        public static void Quit()
        {
            cancelQuit = false;
            foreach (Behaviour b in EngineLoop.ActiveBehaviours()) EngineLoop.Send(b, "OnApplicationQuit");
            // Quitting only sets QuitRequested, so frames go on for as long as the host keeps
            // calling RunFrame, whereas Unity shuts the player down.
            if (!cancelQuit) EngineLoop.QuitRequested = true;
        }

        public static void CancelQuit() => cancelQuit = true;

        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    // Keeps its values in a file under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Load()
        {
            values = new Dictionary<string, string>();
            if (System.IO.File.Exists(File))
                foreach (string line in System.IO.File.ReadAllLines(File))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
        }

        static Dictionary<string, string> Values { get { if (values == null) Load(); return values; } }

        public static void Save() => System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        /// <summary>
        /// Every value is stored as text, so GetString returns a value set by SetInt and GetInt
        /// parses a value set by SetString, whereas Unity keeps ints and strings apart and returns
        /// the default when the stored type differs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323 }

    // Key and mouse state for the frame; the host feeds it with the Simulate methods.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mousePressed;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Any button other than 0 always reads as up here, unlike Unity, which also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static void SimulateKeyDown(KeyCode key) => pressed.Add(key);

        public static void SimulateMouse(Vector3 position, bool held)
        {
            mousePressed |= held && !mouseHeld;
            mouseHeld = held;
            mousePosition = position;
        }

        // What was simulated since the last frame is down for this frame only.
        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            mouseDown = mousePressed;
            mousePressed = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields fixed at 1280 by 720, whereas Unity's read-only properties report
        /// the real screen or window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Physics
    {
        public static bool autoSimulation = true;
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;
        public static float reflectionIntensity = 1;
        public static int reflectionBounces = 1;
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class ColorUsageAttribute : Attribute { public ColorUsageAttribute(bool showAlpha, bool hdr) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
