// The engine stand-in's base object: names, the null rule for destroyed objects, Instantiate, Destroy, DontDestroyOnLoad.

namespace UnityEngine;

public class Object
{
	string _name;
	internal bool destroyed;

	public string name
	{
		get => this is Component c && !(c.go is null) ? c.go.name : _name;
		set { if (this is Component c && !(c.go is null)) c.go.name = value; else _name = value; }
	}

	static bool Dead(Object o) => o is null || o.destroyed;
	public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object exists) => !Dead(exists);
	public override bool Equals(object other) => ReferenceEquals(this, other);
	public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
	public override string ToString() => name + " (" + GetType().Name + ")";

	public static Object Instantiate(Object original) => Clone(original, null, Quaternion.identity);
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
	public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
	public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

	/// <summary>Keeps the object's whole hierarchy (from its root) through level loads.</summary>
	public static void DontDestroyOnLoad(Object target)
	{
		var t = (target as GameObject ?? (target as Component)?.gameObject)?.transform;
		while (!(t?.p is null)) t = t.p;
		if (!(t is null)) t.gameObject.keep = true;
	}

	// Copies a GameObject (or a component's whole GameObject) with its children and the serialized fields of
	// every component; references into the copied hierarchy point to the copy. Awake/OnEnable run on the copy.
	static Object Clone(Object original, Vector3? position, Quaternion rotation)
	{
		if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
		var source = original as GameObject ?? (original as Component)?.gameObject;
		if (source is null)
		{
			// Unlike Unity, which copies an object's serialized data into the clone, this stub
			// copies an object with no GameObject (such as a ScriptableObject) one level deep, so
			// the clone shares its lists, arrays and nested class objects with the original.
			var copy = (Object)original.MemberwiseClone();
			copy._name = original.name + "(Clone)";
			return copy;
		}
		var map = new Dictionary<Object, Object>();
		var root = CopyTree(source, map);
		root.name = source.name + "(Clone)";
		foreach (var pair in map)
			if (pair.Key is Component c) CopyFields(c, pair.Value, map, 0);
		if (position.HasValue) { root.transform.localPosition = position.Value; root.transform.localRotation = rotation; }
		if (root.activeInHierarchy) Engine.Changed(root, true);
		return map[original];
	}

	static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
	{
		var go = new GameObject(source.name) { active = source.active };
		map[source] = go;
		map[source.transform] = go.transform;
		foreach (var c in source.components)
			if (!(c is Transform)) map[c] = go.Add(c.GetType(), false);
		foreach (var child in source.transform.children)
			CopyTree(child.gameObject, map).transform.Attach(go.transform);
		return go;
	}

	static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
	{
		foreach (var f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), f.FieldType, map, depth));
	}

	static object Remap(object value, Type type, Dictionary<Object, Object> map, int depth)
	{
		if (value == null || value is string || type.IsValueType) return value;
		if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
		if (value is IList list)
		{
			var item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			var result = type.IsArray ? Array.CreateInstance(item, list.Count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < list.Count; i++)
				if (type.IsArray) result[i] = Remap(list[i], item, map, depth); else result.Add(Remap(list[i], item, map, depth));
			return result;
		}
		var nested = Activator.CreateInstance(value.GetType(), true);
		if (depth < 8) CopyFields(value, nested, map, depth + 1);
		return nested;
	}

	static readonly Dictionary<Type, List<FieldInfo>> fields = new();

	/// <summary>The serialized fields of a type: public or [SerializeField] (or declared by the engine stand-in), not static,
	/// readonly or [NonSerialized], of a storable type; from the type up to Component/Object.</summary>
	internal static List<FieldInfo> Fields(Type type)
	{
		if (fields.TryGetValue(type, out var list)) return list;
		list = new();
		for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !f.IsNotSerialized && Storable(f.FieldType)
					&& (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
					list.Add(f);
		return fields[type] = list;
	}

	static bool Storable(Type t)
	{
		if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
		// Arrays of arrays and lists of lists pass this check and Instantiate copies them; Unity
		// does not serialize such nested containers.
		if (t.IsArray) return Storable(t.GetElementType());
		if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0]);
		return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(object);
	}
}
