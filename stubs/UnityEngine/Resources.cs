// The engine stand-in's Resources: text assets, art placeholders, and the reader of the XML .prefab/.asset format.
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace UnityEngine;

/// <summary>
/// Load(path) reads &lt;program dir&gt;/Resources/&lt;path&gt;&lt;first extension found&gt;: .txt/.xml/.csv give a TextAsset;
/// .prefab a GameObject template (outside the scene: never active, no messages; Instantiate it); .asset its root object;
/// .png/.jpg a Texture2D (a Sprite if asked for), .wav/.ogg/.mp3 an AudioClip: blank placeholders whatever the file
/// holds. With no file, asking for Texture, Texture2D, Sprite or AudioClip gives a placeholder; else null. One object
/// per path until Engine.Reset. Asked with a component type, a prefab gives that component of its root.
/// </summary>
public sealed class Resources
{
	internal static readonly Dictionary<string, Object> cache = new();
	static readonly Dictionary<string, Type> types = new();
	static readonly string[] extensions = { ".txt", ".xml", ".csv", ".prefab", ".asset", ".png", ".jpg", ".wav", ".ogg", ".mp3" };

	public static Object Load(string path) => Load(path, typeof(Object));

	public static Object Load(string path, Type systemTypeInstance)
	{
		if (!cache.TryGetValue(path, out var o) && (o = Read(path, systemTypeInstance)) != null) cache[path] = o;
		if (o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
		return systemTypeInstance.IsInstanceOfType(o) ? o : null;
	}

	static Object Read(string path, Type type)
	{
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources"), ext = extensions.FirstOrDefault(e => File.Exists(Path.Combine(dir, path + e)));
		string file = Path.Combine(dir, path + ext);
		Object o = ext switch
		{
			null => Art(type),
			".txt" or ".xml" or ".csv" => new TextAsset(File.ReadAllText(file)),
			".prefab" or ".asset" => new Reader(file).Read(XDocument.Load(file).Root),
			".png" or ".jpg" => Art(type == typeof(Sprite) ? type : typeof(Texture2D)),
			_ => new AudioClip(),
		};
		if (o != null && o.name == null) o.name = Path.GetFileName(path);
		return o;
	}

	static Object Art(Type t)
	{
		return t == typeof(Sprite) ? new Sprite() : t == typeof(AudioClip) ? new AudioClip() : t == typeof(Texture) || t == typeof(Texture2D) ? new Texture2D() : null;
	}

	internal static Type FindType(string name)
	{
		if (!types.TryGetValue(name, out var t))
			types[name] = t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(x => x != null)
				?? throw new TypeLoadException("Resources: no type named " + name);
		return t;
	}

	/// <summary>The XML .prefab/.asset format. A GameObject element has the attributes name and active ("false"); a Transform element is the
	/// object's own. Attributes are serialized fields, else writable properties. A path reference ("." the root) gives the
	/// GameObject or its component of the field's type; references are set once the whole tree exists.</summary>
	sealed class Reader
	{
		readonly string file;
		readonly List<Action> late = new();
		GameObject root;

		public Reader(string file) { this.file = file; }

		public Object Read(XElement e)
		{
			Object o;
			if (e.Name.LocalName == "GameObject") o = root = Tree(e, null);
			else Fill(o = (Object)Activator.CreateInstance(FindType(e.Name.LocalName), true), e);
			late.ForEach(a => a());
			return o;
		}

		GameObject Tree(XElement e, Transform parent)
		{
			var go = new GameObject((string)e.Attribute("name"), true) { active = (string)e.Attribute("active") != "false" };
			go.transform.Attach(parent);
			foreach (var c in e.Elements())
				if (c.Name.LocalName == "GameObject") Tree(c, go.transform);
				else Fill(c.Name.LocalName == "Transform" ? go.transform : go.Add(FindType(c.Name.LocalName), false), c);
			return go;
		}

		void Fill(object target, XElement e)
		{
			var type = target.GetType();
			foreach (var a in e.Attributes())
			{
				var f = Object.Fields(type).FirstOrDefault(x => x.Name == a.Name.LocalName);
				var p = f != null ? null : type.GetProperty(a.Name.LocalName);
				if (f == null && p?.CanWrite != true) throw new InvalidDataException(file + ": " + type.Name + " has no field " + a.Name.LocalName);
				Assign(f?.FieldType ?? p.PropertyType, a.Value, v => { if (f != null) f.SetValue(target, v); else p.SetValue(target, v); });
			}
			foreach (var g in e.Elements().GroupBy(x => x.Name.LocalName))
			{
				var f = Object.Fields(type).FirstOrDefault(x => x.Name == g.Key) ?? throw new InvalidDataException(file + ": " + type.Name + " has no field " + g.Key);
				var item = Item(f.FieldType) ?? f.FieldType;
				var values = g.Select(x => { var v = Activator.CreateInstance(item, true); Fill(v, x); return v; }).ToList();
				f.SetValue(target, item == f.FieldType ? values[0] : Collection(f.FieldType, values));
			}
		}

		void Assign(Type type, string text, Action<object> set)
		{
			var item = Item(type);
			Action assign = () => set(item == null ? Value(type, text) : Collection(type, text.Split(';').Where(s => s.Trim() != "").Select(s => Value(item, s)).ToList()));
			if (typeof(Object).IsAssignableFrom(item ?? type)) late.Add(assign); else assign();
		}

		static Type Item(Type t)
		{
			return t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static object Collection(Type t, List<object> values)
		{
			if (!t.IsArray) { var list = (IList)Activator.CreateInstance(t); values.ForEach(v => list.Add(v)); return list; }
			var array = Array.CreateInstance(t.GetElementType(), values.Count);
			for (int i = 0; i < values.Count; i++) array.SetValue(values[i], i);
			return array;
		}

		object Value(Type t, string s)
		{
			if (t == typeof(string)) return s;
			s = s.Trim();
			if (t.IsEnum) return Enum.Parse(t, s);
			if (t.IsPrimitive) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t)) return Reference(t, s);
			var n = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Append(0f).ToArray();
			if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 4 ? n[3] : 1f);
			if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
			throw new InvalidDataException(file + ": cannot read a " + t.Name);
		}

		object Reference(Type t, string s)
		{
			if (s == "") return null;
			if (s[0] == '@') return Load(s.Substring(1), t);
			var go = root ?? throw new InvalidDataException(file + ": path reference outside a prefab: " + s);
			foreach (var part in s == "." ? new string[0] : s.Split('/'))
				go = go.transform.children.Select(c => c.go).FirstOrDefault(c => c.name == part) ?? throw new InvalidDataException(file + ": no object at " + s);
			return t.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(t);
		}
	}
}
