// Stand-in for UnityEngine.Resources, TextAsset and ScriptableObject (Unity engine): data files, plain prefabs and settings assets from the output's Resources folder; art as blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public class ScriptableObject : Object
    {
        protected ScriptableObject() { }
        public static ScriptableObject CreateInstance(string className) => CreateInstance(Engine.FindType(className));
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = Make(type);
            so.Enable();
            return so;
        }
        internal static ScriptableObject Make(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.scriptables.Add(so);
            return so;
        }
        internal void Enable()
        {
            foreach (var msg in new[] { "Awake", "OnEnable" })
                for (var t = GetType(); t != typeof(ScriptableObject); t = t.BaseType)
                {
                    var m = t.GetMethod(msg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (m == null) continue;
                    try { m.Invoke(this, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                    break;
                }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static readonly string[] textExtensions = { ".xml", ".txt", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };
        internal static void Reset() => cache.Clear();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static string FileOf(string path, params string[] exts) => exts.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            if (cache.TryGetValue((path, type), out var hit) && hit) return hit;
            var o = LoadNew(path, type);
            if (o != null) cache[(path, type)] = o;
            return o;
        }
        /// <summary>
        /// Unity frees unreferenced assets over later frames; this unloads nothing and returns an
        /// operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true };
        public static Object[] FindObjectsOfTypeAll(Type type) =>
            Engine.FindLive(type, true).Concat(cache.Values.OfType<GameObject>().Where(g => g).SelectMany(g => AssetsOf(g, type))).Distinct().ToArray();
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
        static IEnumerable<Object> AssetsOf(GameObject g, Type type) =>
            type == typeof(GameObject) ? g.Tree(true).Cast<Object>() : g.Tree(true).SelectMany(x => x.components).Where(type.IsInstanceOfType);

        static Object LoadNew(string path, Type type)
        {
            string file;
            if (type == typeof(GameObject))
                return (file = FileOf(path, ".prefab")) == null ? null : LoadPrefab(path, file);
            if (typeof(Component).IsAssignableFrom(type))
                return (Load(path, typeof(GameObject)) as GameObject)?.GetComponent(type);
            if (type == typeof(TextAsset))
                return (file = FileOf(path, textExtensions)) == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            if (typeof(ScriptableObject).IsAssignableFrom(type))
                return (file = FileOf(path, ".xml")) == null ? null : LoadSettings(type, file, path);
            if (type == typeof(Object))
            {
                if (FileOf(path, ".prefab") != null) return Load(path, typeof(GameObject));
                if ((file = FileOf(path, ".xml")) != null && Engine.FindType(XDocument.Load(file).Root.Name.LocalName) is Type st && typeof(ScriptableObject).IsAssignableFrom(st))
                    return LoadSettings(st, file, path);
                return (file = FileOf(path, textExtensions)) == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            // Any other type gives a blank placeholder even when no file exists at the path,
            // whereas Unity's Resources.Load returns null for a missing asset, so a mistyped
            // texture or sound path goes unnoticed here.
            return Placeholder(type, path);
        }

        // Art (textures, sounds, materials, fonts...): a blank object named after the path.
        static Object Placeholder(Type type, string path)
        {
            if (type.IsAbstract) return null;
            var ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(c => c.GetParameters().Length).FirstOrDefault();
            var o = (Object)(ctor == null ? RuntimeHelpers.GetUninitializedObject(type)
                : ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType == typeof(int) ? 1 : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray()));
            o.name = path;
            return o;
        }

        // A plain prefab: one component class name a line for the root object; "field = resource/path" sets a serialized field
        // (a path "a.b.c" walks [Serializable] objects and filled child components; a value that names a child of the root,
        // a filled one or a child prefab's, takes that child); an array/List of components or GameObjects takes comma-separated
        // paths, each instantiated as a child of the root; "field += Class" adds a class to the filled child;
        // "child: resource/path" instantiates a prefab as a child that no field points to, named as the prefab;
        // "position: x, y, z" places the object in its parent (a child that the player taps where the art put it);
        // "inactive: child" holds the named child inactive until the code turns it on (a sign that shows only when it applies).
        static GameObject LoadPrefab(string path, string file)
        {
            var go = new GameObject(Path.GetFileName(path), true);
            cache[(path, typeof(GameObject))] = go;
            var lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#") && !l.StartsWith("//")).ToList();
            foreach (var l in lines.Where(l => !l.Contains('=')))
            {
                if (l.StartsWith("child:"))
                {
                    var child = Load(l.Substring(6).Trim(), typeof(GameObject)) as GameObject;
                    if (child == null) Debug.LogError("Prefab " + path + ": no prefab " + l.Substring(6).Trim());
                    else Cloner.Clone(child, go.transform, null, null, true);
                    continue;
                }
                if (l.StartsWith("position:"))
                {
                    var xyz = l.Substring(9).Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    go.transform.localPosition = new Vector3(xyz[0], xyz[1], xyz[2]);
                    continue;
                }
                if (l.StartsWith("inactive:")) continue;
                var t = Engine.FindType(l);
                if (t == null || !typeof(Component).IsAssignableFrom(t)) Debug.LogError("Prefab " + path + ": no component class " + l);
                else if (go.GetComponent(t) == null) Engine.AddComponent(go, t);
            }
            foreach (var l in lines.Where(l => l.Contains('=')))
            {
                string field = l.Substring(0, l.IndexOf('=')).Trim(), value = l.Substring(l.IndexOf('=') + 1).Trim();
                bool add = field.EndsWith("+"); // "field += Class": the class added to the object the field holds
                if (add) field = field.TrimEnd('+').Trim();
                var names = field.Split('.');
                var hit = go.components.Select(c => (target: (object)c, f: Engine.SerializedFields(c.GetType()).FirstOrDefault(f => f.Name == names[0]))).FirstOrDefault(x => x.f != null);
                var holder = go;
                for (int i = 1; i < names.Length && hit.f != null; i++)
                {
                    var next = hit.f.GetValue(hit.target);
                    if (next is Component nc) holder = nc.gameObject;
                    hit = next == null ? default : (next, Engine.SerializedFields(next.GetType()).FirstOrDefault(f => f.Name == names[i]));
                }
                if (hit.f == null) { Debug.LogError("Prefab " + path + ": no field " + field); continue; }
                if (add)
                {
                    var at = hit.f.GetValue(hit.target) as Component;
                    var ct = Engine.FindType(value);
                    if (at == null || ct == null) Debug.LogError("Prefab " + path + ": cannot add " + value + " to " + field);
                    else if (at.GetComponent(ct) == null) Engine.AddComponent(at.gameObject, ct);
                    continue;
                }
                var ft = hit.f.FieldType;
                var et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                if (et != null && (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et)))
                {
                    var items = value.Split(',').Select(v => v.Trim()).Where(v => v.Length > 0).Select(v => Load(v, typeof(GameObject)) as GameObject)
                        .Select(p => p == null ? null : (GameObject)Cloner.Clone(p, go.transform, null, null, true))
                        .Select(g => g == null || et == typeof(GameObject) ? (object)g : g.GetComponent(et)).ToList();
                    var list = ft.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < items.Count; i++) if (ft.IsArray) list[i] = items[i]; else list.Add(items[i]);
                    hit.f.SetValue(hit.target, list);
                    continue;
                }
                var named = go.transform.Find(value);
                if (named != null && (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)))
                {
                    hit.f.SetValue(hit.target, ft == typeof(GameObject) ? (object)named.gameObject : named.GetComponent(ft));
                    continue;
                }
                // the child filled for this field gives way to the prefab or art named
                var old = hit.f.GetValue(hit.target);
                var oldGo = old as GameObject ?? (old as Component)?.gameObject;
                if (oldGo != null && oldGo.name == names[names.Length - 1] && oldGo.transform.parent == holder.transform) Engine.DestroyNow(oldGo);
                hit.f.SetValue(hit.target, ReadValue(ft, new XElement("v", value)));
            }
            foreach (var l in lines.Where(l => l.StartsWith("inactive:")))
            {
                var child = go.transform.Find(l.Substring(9).Trim());
                if (child == null) Debug.LogError("Prefab " + path + ": no child " + l.Substring(9).Trim());
                else child.gameObject.SetActive(false);
            }
            return go;
        }

        // A settings asset: the XML's child elements (or attributes) are its serialized fields.
        static ScriptableObject LoadSettings(Type type, string file, string path)
        {
            var so = ScriptableObject.Make(type);
            so.name = Path.GetFileName(path);
            cache[(path, type)] = so;
            ReadInto(so, XDocument.Load(file).Root);
            so.Enable();
            return so;
        }
        static void ReadInto(object target, XElement e)
        {
            var fields = target is Object ? Engine.SerializedFields(target.GetType()).ToList()
                : target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(Engine.IsSerialized).ToList();
            foreach (var c in e.Attributes().Select(a => new XElement(a.Name, a.Value)).Concat(e.Elements()))
            {
                var f = fields.FirstOrDefault(x => x.Name == c.Name.LocalName);
                if (f != null) f.SetValue(target, ReadValue(f.FieldType, c));
            }
        }
        static object ReadValue(Type t, XElement e)
        {
            string s = e.Value.Trim();
            if (t == typeof(string)) return e.Value;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t)) return s.Length == 0 ? null : Load(s, t);
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = e.Elements().Select(x => ReadValue(et, x)).ToList();
                if (t.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int i = 0; i < a.Length; i++) a.SetValue(items[i], i); return a; }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var i in items) list.Add(i);
                return list;
            }
            var o = t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            ReadInto(o, e);
            return o;
        }
    }
}
