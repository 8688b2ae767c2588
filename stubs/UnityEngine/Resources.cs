// The engine stand-in's Resources: text assets, art placeholders, and the reader of the XML .prefab/.asset format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Load(path) reads &lt;program dir&gt;/Resources/&lt;path&gt; with the first extension found: .txt/.xml/.csv give a
    /// TextAsset; .prefab a GameObject template (kept outside the scene: never active, no messages; Instantiate it);
    /// .asset its root object (a ScriptableObject); .png/.jpg a Texture2D (a Sprite when asked for one) and
    /// .wav/.ogg/.mp3 an AudioClip, both blank placeholders, whatever the file holds. With no file, asking for an art
    /// type (Texture, Texture2D, Sprite, AudioClip) gives a placeholder too; otherwise null. One object per path,
    /// until Engine.Reset. Asking with a component type gives that component of the prefab's root.
    /// </summary>
    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] extensions = { ".txt", ".xml", ".csv", ".prefab", ".asset", ".png", ".jpg", ".wav", ".ogg", ".mp3" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!cache.TryGetValue(path, out var o) && (o = Read(path, systemTypeInstance)) != null) cache[path] = o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        static Object Read(string path, Type type)
        {
            string name = Path.GetFileName(path), dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            var ext = extensions.FirstOrDefault(e => File.Exists(Path.Combine(dir, path + e)));
            var file = Path.Combine(dir, path + ext);
            Object o;
            switch (ext)
            {
                case null: o = Art(type); break;
                case ".txt": case ".xml": case ".csv": o = new TextAsset(File.ReadAllText(file)); break;
                case ".prefab": case ".asset": o = new Reader(file).Read(XDocument.Load(file).Root); break;
                case ".wav": case ".ogg": case ".mp3": o = new AudioClip(); break;
                default: o = Art(type == typeof(Sprite) ? type : typeof(Texture2D)); break;
            }
            if (o != null && o.name == null) o.name = name;
            return o;
        }

        static Object Art(Type type)
        {
            if (type == typeof(Sprite)) return new Sprite();
            if (type == typeof(AudioClip)) return new AudioClip();
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D();
            return null;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>A type by name: global namespace (or full name) first, then UnityEngine, in all loaded assemblies.</summary>
        internal static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out var t))
            {
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                    if ((t = a.GetType(name) ?? a.GetType("UnityEngine." + name)) != null) break;
                types[name] = t ?? throw new TypeLoadException("Resources: no type named " + name);
            }
            return t;
        }

        /// <summary>
        /// Elements are type names; a GameObject element has the attributes name and active ("false") and holds
        /// component elements and child GameObjects (a Transform element sets the object's own Transform). Attributes are
        /// serialized fields (else writable properties) parsed by type; an element inside a component or asset is the
        /// nested object of the field it names (repeated for a list). References: "@path" another resource, else the
        /// path of a GameObject from the prefab's root ("." the root), giving that object or its component of the
        /// field's type; list items are separated by ';'. References are set once the whole tree exists.
        /// </summary>
        sealed class Reader
        {
            readonly string file;
            readonly List<Action> late = new List<Action>();
            GameObject root;

            public Reader(string file) { this.file = file; }

            public Object Read(XElement e)
            {
                Object o;
                if (e.Name.LocalName == "GameObject") o = root = Tree(e, null);
                else Fill(o = (Object)Activator.CreateInstance(FindType(e.Name.LocalName), true), e);
                foreach (var a in late) a();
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
                    var p = f != null ? null : type.GetProperty(a.Name.LocalName, BindingFlags.Instance | BindingFlags.Public);
                    if (f == null && p?.CanWrite != true) throw new InvalidDataException(file + ": " + type.Name + " has no field " + a.Name.LocalName);
                    Assign(f?.FieldType ?? p.PropertyType, a.Value, v => { if (f != null) f.SetValue(target, v); else p.SetValue(target, v); });
                }
                foreach (var g in e.Elements().GroupBy(x => x.Name.LocalName))
                {
                    var f = Object.Fields(type).FirstOrDefault(x => x.Name == g.Key)
                        ?? throw new InvalidDataException(file + ": " + type.Name + " has no field " + g.Key);
                    var item = Item(f.FieldType) ?? f.FieldType;
                    var values = g.Select(x => { var v = Activator.CreateInstance(item, true); Fill(v, x); return v; }).ToList();
                    f.SetValue(target, item == f.FieldType ? values[0] : Collection(f.FieldType, values));
                }
            }

            void Assign(Type type, string text, Action<object> set)
            {
                var item = Item(type);
                var refs = typeof(Object).IsAssignableFrom(item ?? type);
                Action assign = () => set(item == null ? Value(type, text)
                    : Collection(type, text.Split(';').Where(s => s.Trim() != "").Select(s => Value(item, s)).ToList()));
                if (refs) late.Add(assign); else assign();
            }

            static Type Item(Type t)
            {
                if (t.IsArray) return t.GetElementType();
                return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            }

            static object Collection(Type t, List<object> values)
            {
                var list = t.IsArray ? Array.CreateInstance(t.GetElementType(), values.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < values.Count; i++) if (t.IsArray) list[i] = values[i]; else list.Add(values[i]);
                return list;
            }

            object Value(Type t, string s)
            {
                if (t == typeof(string)) return s;
                s = s.Trim();
                if (t.IsEnum) return Enum.Parse(t, s);
                if (t.IsPrimitive) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
                if (typeof(Object).IsAssignableFrom(t)) return Reference(t, s);
                var n = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
                if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
                throw new InvalidDataException(file + ": cannot read a " + t.Name);
            }

            object Reference(Type t, string s)
            {
                if (s == "") return null;
                if (s[0] == '@') return Load(s.Substring(1), t);
                var go = root ?? throw new InvalidDataException(file + ": path reference outside a prefab: " + s);
                if (s != ".")
                    foreach (var part in s.Split('/'))
                        go = go.transform.children.Select(c => c.gameObject).FirstOrDefault(c => c.name == part)
                            ?? throw new InvalidDataException(file + ": no object at " + s);
                return t.IsAssignableFrom(typeof(GameObject)) ? go : (object)go.GetComponent(t);
            }
        }
    }
}
