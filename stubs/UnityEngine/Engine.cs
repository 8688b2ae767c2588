// The engine stand-in's frame driver (not a Unity API): the world, frames, levels, host input and recorded calls.
using System.Runtime.ExceptionServices;

namespace UnityEngine;

/// <summary>
/// A frame (Step): time advances by DeltaTime; Start on behaviours not yet started; Update on the started ones; due
/// coroutines; due destroys; a level load asked for in the frame. Outside a frame, Destroy (no delay) and level loads
/// happen at once. Exceptions from game code are not swallowed: they leave Step.
/// </summary>
public static class Engine
{
	public static float DeltaTime = 0.02f;

	internal static readonly List<GameObject> objects = new();
	internal static readonly List<MonoBehaviour> behaviours = new();
	static readonly List<Coroutine> coroutines = new();
	static readonly List<(Object obj, double due)> doomed = new();
	static readonly Dictionary<int, (string name, Action build)> levels = new();
	static readonly Dictionary<(Type, string), MethodInfo> methods = new();
	static int? pendingLevel;
	static bool inFrame;
	internal static double time;
	internal static int frame;

	/// <summary>Clears every object, level builder, PlayerPrefs, Input, Time and recorded Application calls; seeds Random.</summary>
	public static void Reset(int seed = 0)
	{
		foreach (var o in objects.Concat(Resources.cache.Values)) Kill(o);
		objects.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear(); levels.Clear();
		Resources.cache.Clear(); PlayerPrefs.prefs.Clear(); OpenedURLs.Clear(); Input.Clear();
		pendingLevel = null; inFrame = false; time = 0; frame = 0; DeltaTime = 0.02f;
		LoadedLevelName = ""; QuitCalled = false; ActivityIndicator = false; MousePosition = Vector3.zero;
		Random.rng = new System.Random(seed);
	}

	static void Kill(Object o)
	{
		o.destroyed = true;
		if (o is GameObject go) foreach (var c in go.components) { c.destroyed = true; if (c is Transform t) t.children.ForEach(x => Kill(x.go)); }
	}

	/// <summary>Registers the builder that creates a level's objects when it is loaded by name or index.</summary>
	public static void RegisterLevel(int index, string name, Action build) { levels[index] = (name, build); }

	/// <summary>Loads a level as Application.LoadLevel does (at once when called outside a frame).</summary>
	public static void LoadLevel(int index) { Load(index); }

	internal static void Load(string name)
	{
		var found = levels.Where(l => l.Value.name == name).Select(l => (int?)l.Key).FirstOrDefault();
		if (found == null) Debug.LogError("Level '" + name + "' couldn't be loaded: no builder registered");
		else Load(found.Value);
	}

	/// <summary>Destroys every root object not kept with DontDestroyOnLoad, then calls the level's builder.</summary>
	internal static void Load(int index)
	{
		if (!levels.ContainsKey(index)) { Debug.LogError("Level " + index + " couldn't be loaded: no builder registered"); return; }
		if (inFrame) { pendingLevel = index; return; }
		foreach (var go in objects.Where(o => !o.destroyed && o.transform.p is null && !o.keep).ToList()) DestroyNow(go);
		LoadedLevelName = levels[index].name;
		levels[index].build();
	}

	/// <summary>Runs one frame.</summary>
	public static void Step()
	{
		if (inFrame) throw new InvalidOperationException("Engine.Step called inside a frame");
		inFrame = true;
		try
		{
			frame++;
			time += DeltaTime;
			for (int i = 0; i < behaviours.Count; i++)
				if (!behaviours[i].started && Live(behaviours[i])) { behaviours[i].started = true; Send(behaviours[i], "Start"); }
			for (int i = 0; i < behaviours.Count; i++)
				if (behaviours[i].started && Live(behaviours[i])) Send(behaviours[i], "Update");
			// Passes repeat so one waiting on a coroutine that ended this frame resumes this frame; each runs once a frame.
			for (bool ended = true; ended;)
			{
				ended = false;
				foreach (var c in coroutines.ToArray())
					if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
					else if (!c.done && c.Ready) { c.Advance(); ended |= c.done; }
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var d in doomed.Where(d => d.due <= time + 1e-5).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
			while (pendingLevel is int level)
			{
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

	public static void Run(float seconds)
	{
		for (int n = (int)Math.Ceiling(seconds / DeltaTime - 1e-4); n > 0; n--) Step();
	}

	public static bool RunUntil(Func<bool> condition, float maxSeconds)
	{
		for (int n = (int)Math.Ceiling(maxSeconds / DeltaTime - 1e-4); n > 0 && !condition(); n--) Step();
		return condition();
	}

	/// <summary>The name of the level loaded last ("" before any).</summary>
	public static string LoadedLevelName { get; private set; } = "";
	public static bool QuitCalled { get; internal set; }
	public static List<string> OpenedURLs { get; } = new();
	/// <summary>Whether Handheld's activity indicator (spinner) is showing.</summary>
	public static bool ActivityIndicator { get; internal set; }

	/// <summary>Host input: held mouse buttons, mouse position and held keys. A press or release is "this frame"
	/// (GetMouseButtonDown, GetKeyUp) during the next Step.</summary>
	public static void SetMouseButton(int button, bool down) { if (down) Input.buttons.Add(button); else Input.buttons.Remove(button); }
	public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
	public static Vector3 MousePosition;

	/// <summary>Sends OnApplicationFocus(focus) to every active, enabled behaviour.</summary>
	public static void SetFocus(bool focus)
	{
		foreach (var b in behaviours.ToArray()) if (b.awoken && Live(b)) Send(b, "OnApplicationFocus", focus);
	}

	static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

	/// <summary>Calls the named method (any access, declared anywhere below MonoBehaviour); an IEnumerator result runs as a coroutine.</summary>
	internal static void Send(MonoBehaviour b, string name, params object[] args)
	{
		if (!methods.TryGetValue((b.GetType(), name), out var m))
		{
			for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			methods[(b.GetType(), name)] = m;
		}
		object result = null;
		try { result = m?.Invoke(b, args); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		if (result is IEnumerator routine) StartCoroutine(b, routine);
	}

	internal static void Awaken(MonoBehaviour b)
	{
		if (!b.gameObject.activeInHierarchy) return;
		if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
		if (Live(b)) Send(b, "OnEnable");
	}

	/// <summary>The object, and its children active themselves, became active (Awake the first time, OnEnable) or
	/// inactive (OnDisable; coroutines stop).</summary>
	internal static void Changed(GameObject go, bool on)
	{
		foreach (var c in go.components.ToArray())
		{
			if (!(c is MonoBehaviour b) || b.destroyed) continue;
			if (on) Awaken(b);
			else
			{
				if (b.enabled) Send(b, "OnDisable");
				coroutines.ForEach(r => r.done |= r.owner == b);
			}
		}
		foreach (var t in go.transform.children.ToArray()) if (t.go.active) Changed(t.go, on);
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
		else doomed.Add((obj, time + delay));
	}

	/// <summary>OnDisable to the enabled active behaviours, OnDestroy to the awoken ones; then they (and the object and
	/// its children) count as null.</summary>
	static void DestroyNow(Object obj)
	{
		if (obj.destroyed || obj is Transform) return;
		var comps = new List<Component>();
		if (obj is GameObject go) Subtree(go, comps); else if (obj is Component one) comps.Add(one);
		foreach (var c in comps) if (c is MonoBehaviour b && Live(b)) Send(b, "OnDisable");
		foreach (var c in comps) if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
		foreach (var c in comps) { c.destroyed = true; if (c is Transform) c.go.destroyed = true; }
		if (obj is GameObject g) g.transform.Attach(null);
		else if (obj is Component c1) c1.go.components.Remove(c1);
		obj.destroyed = true;
	}

	static void Subtree(GameObject go, List<Component> into)
	{
		into.AddRange(go.components);
		foreach (var t in go.transform.children) Subtree(t.go, into);
	}
}
