// The engine stand-in's frame driver (not a Unity API): the world, frames, levels, host input and recorded calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// The host steps frames, loads levels and sets input. A frame (Step): time advances by DeltaTime, Start runs on
    /// behaviours not yet started, Update on all started ones, then due coroutines, then destroys that are due, then a
    /// level load asked for during the frame. Outside a frame, Destroy (without delay) and level loads happen at once.
    /// Exceptions thrown by game code are not swallowed: they leave Step.
    /// </summary>
    public static class Engine
    {
        /// <summary>Seconds of game time one frame advances.</summary>
        public static float DeltaTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<int, string> levelNames = new Dictionary<int, string>();
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static int? pendingLevel;
        static bool inFrame;
        internal static double time;
        internal static int frame;

        /// <summary>Clears every object, level builder, PlayerPrefs, Input, Time and recorded Application calls; seeds Random.</summary>
        public static void Reset(int seed = 0)
        {
            foreach (var go in objects) Kill(go);
            foreach (var o in Resources.cache.Values) Kill(o);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear();
            levels.Clear(); levelNames.Clear(); Resources.cache.Clear(); PlayerPrefs.prefs.Clear(); OpenedURLs.Clear();
            Input.Clear();
            pendingLevel = null; inFrame = false; time = 0; frame = 0; DeltaTime = 0.02f;
            LoadedLevelName = ""; QuitCalled = false; ActivityIndicator = false; MousePosition = Vector3.zero;
            Random.rng = new System.Random(seed);
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is GameObject go) foreach (var c in go.components) c.destroyed = true;
            if (o is GameObject g && g.template) foreach (var t in g.transform.children) Kill(t.gameObject);
        }

        /// <summary>Registers the builder that creates a level's objects when it is loaded by name or index.</summary>
        public static void RegisterLevel(int index, string name, Action build) { levels[index] = build; levelNames[index] = name; }

        /// <summary>Loads a level as Application.LoadLevel does (at once when called outside a frame).</summary>
        public static void LoadLevel(int index) { Load(index); }

        internal static void Load(string name)
        {
            var found = levelNames.Where(l => l.Value == name).Select(l => (int?)l.Key).FirstOrDefault();
            if (found == null) Debug.LogError("Level '" + name + "' couldn't be loaded: no builder registered");
            else Load(found.Value);
        }

        internal static void Load(int index)
        {
            if (!levels.ContainsKey(index)) { Debug.LogError("Level " + index + " couldn't be loaded: no builder registered"); return; }
            if (inFrame) { pendingLevel = index; return; }
            // Everything not kept with DontDestroyOnLoad goes, then the builder makes the level's objects.
            foreach (var go in objects.Where(o => !o.destroyed && o.transform.p is null && !o.keep).ToList()) DestroyNow(go);
            LoadedLevelName = levelNames[index];
            levels[index]();
        }

        /// <summary>Runs one frame: Start of new behaviours, Update, coroutines, due destroys, a level load asked for.</summary>
        public static void Step()
        {
            if (inFrame) throw new InvalidOperationException("Engine.Step called inside a frame");
            inFrame = true;
            try
            {
                frame++;
                time += DeltaTime;
                for (int i = 0; i < behaviours.Count; i++)
                {
                    var b = behaviours[i];
                    if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
                }
                for (int i = 0; i < behaviours.Count; i++)
                    if (behaviours[i].started && Live(behaviours[i])) Send(behaviours[i], "Update");
                // Passes repeat so a coroutine waiting on one that ended this frame resumes this frame; each runs once a frame.
                for (bool ended = true; ended;)
                {
                    ended = false;
                    foreach (var c in coroutines.ToArray())
                    {
                        if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                        else if (!c.done && c.Ready) { c.Advance(); ended |= c.done; }
                    }
                }
                coroutines.RemoveAll(c => c.done);
                foreach (var d in doomed.Where(d => d.Value <= time + 1e-5).ToList()) { doomed.Remove(d); DestroyNow(d.Key); }
                while (pendingLevel.HasValue)
                {
                    int level = pendingLevel.Value;
                    pendingLevel = null;
                    inFrame = false;
                    Load(level);
                    inFrame = true;
                }
                behaviours.RemoveAll(b => b.destroyed);
                objects.RemoveAll(o => o.destroyed);
                Input.EndFrame();
            }
            finally { inFrame = false; }
        }

        /// <summary>Runs frames for the given game seconds.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / DeltaTime - 1e-4); n > 0; n--) Step();
        }

        /// <summary>Runs frames until the condition holds or the seconds pass; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (int n = (int)Math.Ceiling(maxSeconds / DeltaTime - 1e-4); n > 0; n--)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        /// <summary>The name of the level loaded last ("" before any).</summary>
        public static string LoadedLevelName { get; private set; } = "";
        /// <summary>Whether Application.Quit was called.</summary>
        public static bool QuitCalled { get; internal set; }
        /// <summary>The URLs given to Application.OpenURL, in order.</summary>
        public static List<string> OpenedURLs { get; } = new List<string>();
        /// <summary>Whether Handheld's activity indicator (spinner) is showing.</summary>
        public static bool ActivityIndicator { get; internal set; }

        /// <summary>Host input: held mouse buttons, mouse position and held keys. A press or release counts as
        /// "this frame" (GetMouseButtonDown, GetKeyUp...) during the next Step.</summary>
        public static void SetMouseButton(int button, bool down) { if (down) Input.buttons.Add(button); else Input.buttons.Remove(button); }
        public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static Vector3 MousePosition;

        /// <summary>Sends OnApplicationFocus(focus) to every active, enabled behaviour, as when the app gains or loses focus.</summary>
        public static void SetFocus(bool focus)
        {
            foreach (var b in behaviours.ToArray()) if (b.awoken && Live(b)) Send(b, "OnApplicationFocus", focus);
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>Calls the named lifecycle method (any access, declared anywhere above MonoBehaviour); an IEnumerator
        /// result runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var key = new KeyValuePair<Type, string>(b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            object result = null;
            try { result = m.Invoke(b, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            if (result is IEnumerator routine) StartCoroutine(b, routine);
        }

        internal static void Awaken(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        /// <summary>The object became active (Awake first time, OnEnable) or inactive (OnDisable, its coroutines stop) in the
        /// hierarchy, and so did its children that are active themselves.</summary>
        internal static void Changed(GameObject go, bool on)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                if (on) Awaken(b);
                else
                {
                    if (b.enabled) Send(b, "OnDisable");
                    foreach (var r in coroutines) if (r.owner == b) r.done = true;
                }
            }
            foreach (var t in go.transform.children.ToArray()) if (t.gameObject.active) Changed(t.gameObject, on);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            if (delay <= 0 && !inFrame) DestroyNow(obj);
            else doomed.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        /// <summary>OnDisable to the enabled active behaviours, OnDestroy to the awoken ones, then the object (and children) count as null.</summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj is Transform) return;
            var go = obj as GameObject;
            var comps = new List<Component>();
            if (go is null && obj is Component one && !(one is Transform)) comps.Add(one);
            else if (!(go is null)) Subtree(go, comps);
            foreach (var c in comps)
                if (c is MonoBehaviour b && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
            foreach (var c in comps)
                if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
            foreach (var c in comps) { c.destroyed = true; if (c is Transform) c.go.destroyed = true; }
            if (!(go is null)) go.transform.Attach(null);
            else if (obj is Component c1) c1.go.components.Remove(c1);
            obj.destroyed = true;
        }

        static void Subtree(GameObject go, List<Component> into)
        {
            into.AddRange(go.components);
            foreach (var t in go.transform.children) Subtree(t.gameObject, into);
        }
    }
}
