// The engine stand-in's GameObject: components, hierarchy through its Transform, active state.

namespace UnityEngine;

public sealed class GameObject : Object
{
	internal readonly List<Component> components = new();
	internal bool active = true, keep;
	/// <summary>A loaded prefab: outside the scene, never active, never sent messages.</summary>
	internal readonly bool template;

	public GameObject(string name) : this(name, false) { }

	internal GameObject(string name, bool template)
	{
		this.name = name;
		this.template = template;
		Add(typeof(Transform), false);
		if (!template) Engine.objects.Add(this);
	}

	public Transform transform => (Transform)components[0];
	public bool activeSelf => active;
	public bool activeInHierarchy
	{
		get => active && !template && !destroyed && (transform.p is null || transform.p.gameObject.activeInHierarchy);
	}

	/// <summary>Sends Awake (first time)/OnEnable or OnDisable to the behaviours whose activity changes.</summary>
	public void SetActive(bool value)
	{
		if (active == value) return;
		bool was = activeInHierarchy;
		active = value;
		if (was != activeInHierarchy) Engine.Changed(this, !was);
	}

	/// <summary>Adds the component (and those its [RequireComponent] names); on an active object Awake and OnEnable run at once.</summary>
	public T AddComponent<T>() where T : Component => (T)Add(typeof(T), true);

	internal Component Add(Type type, bool awake)
	{
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (!r.type.IsAbstract && GetComponent(r.type) is null) Add(r.type, awake);
		var c = (Component)Activator.CreateInstance(type, true);
		c.go = this;
		components.Add(c);
		var b = c as MonoBehaviour;
		if (!(b is null) && !template) Engine.behaviours.Add(b);
		if (!(b is null) && awake && activeInHierarchy) Engine.Awaken(b);
		return c;
	}

	public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

	internal Component GetComponent(Type type)
	{
		foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
		return null;
	}

	public T GetComponentInChildren<T>()
	{
		var list = new List<T>();
		Collect(list);
		return list.Count > 0 ? list[0] : default;
	}

	internal void Collect<T>(List<T> list)
	{
		if (!activeInHierarchy) return;
		foreach (var c in components) if (c is T t) list.Add(t);
		foreach (var child in transform.children) child.gameObject.Collect(list);
	}
}
