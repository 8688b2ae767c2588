// The engine stand-in's Component: the link to its GameObject and the component look-ups.

namespace UnityEngine;

public class Component : Object
{
	internal GameObject go;

	public Transform transform => go.transform;
	public GameObject gameObject => go;
	/// <summary>Unity 4 shortcuts for GetComponent&lt;Renderer&gt;() and GetComponent&lt;Collider&gt;().</summary>
	public Renderer renderer => go.GetComponent<Renderer>();
	public Collider collider => go.GetComponent<Collider>();
	public T GetComponent<T>() => go.GetComponent<T>();
	public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

	public T GetComponentInParent<T>()
	{
		for (var t = transform; !(t is null); t = t.p)
		{
			var c = t.go.GetComponent(typeof(T));
			if (!(c is null)) return (T)(object)c;
		}
		return default;
	}

	public T[] GetComponentsInChildren<T>()
	{
		var list = new List<T>();
		go.Collect(list);
		return list.ToArray();
	}
}
