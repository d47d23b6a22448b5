// Stand-in for Unity's Object.Instantiate copy (Unity engine): a deep copy of a GameObject tree, serialized fields copied, references into the tree remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        // asset: a copy inside a prefab asset (not in the scene, not woken), named as the original.
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool asset = false)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject || original is Component)
            {
                var srcGo = original as GameObject ?? ((Component)original).gameObject;
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                var pairs = new List<(Component, Component)>();
                Engine.BeginBatch();
                try
                {
                    var copy = CloneTree(srcGo, map, pairs, asset);
                    copy.name = asset ? srcGo.name : srcGo.name + "(Clone)";
                    if (parent != null) copy.transform.SetParent(parent, false);
                    if (position.HasValue) copy.transform.position = position.Value;
                    if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                    foreach (var (from, to) in pairs) CopyFields(from, to, map);
                    foreach (var (_, to) in pairs) Engine.Activate(to);
                    return (Object)map[original];
                }
                finally { Engine.EndBatch(); }
            }
            // This is a shallow copy: arrays, lists and other references stay shared with the
            // original, and non-serialized fields are copied too. Unity's Instantiate of such an
            // object duplicates only its serialized data, giving new lists and arrays.
            var clone = (Object)MemberwiseCopy(original);
            clone.name = original.name + "(Clone)";
            if (clone is ScriptableObject so) Engine.scriptables.Add(so);
            return clone;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object MemberwiseCopy(Object o)
        {
            var c = (Object)memberwise.Invoke(o, null);
            c.NewId();
            return c;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs, bool asset)
        {
            var g = new GameObject(src.name, asset) { tag = src.tag, layer = src.layer };
            g.activeFlag = src.activeFlag;
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                g.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in src.transform.children)
            {
                var cg = CloneTree(child.gameObject, map, pairs, asset);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            var engineAsm = typeof(Object).Assembly;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t.Assembly == engineAsm) { if (!IsEvent(f.FieldType)) f.SetValue(to, Map(f.GetValue(from), map)); }
                    else if (Engine.IsSerialized(f) && Engine.Serializes(f.FieldType)) f.SetValue(to, Copy(f.GetValue(from), map, 0));
                }
        }

        // an engine UnityEvent (a Button's onClick): its runtime listeners are not copied, the copy keeps its own event, as in Unity
        static bool IsEvent(Type t) => t != null && (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Events.UnityEventBase<>) || IsEvent(t.BaseType));

        static object Map(object v, Dictionary<object, object> map) => v != null && map.TryGetValue(v, out var m) ? m : v;

        // A serialized value: Object references remapped, arrays/lists and [Serializable] classes copied.
        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object) return Map(v, map);
            // Past this depth the original object is shared rather than copied, whereas Unity
            // stops serializing nested data at its own depth limit.
            if (depth > 8) return v;
            if (v is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) n.Add(Copy(e, map, depth + 1));
                return n;
            }
            if (Engine.IsPlainSerializable(type))
            {
                // No constructor or field initializer runs here, and non-serialized fields take
                // the original's values, with references shared. Unity builds the nested object
                // anew, so those fields start at their initial values.
                var n = RuntimeHelpers.GetUninitializedObject(type);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, Engine.IsSerialized(f) ? Copy(f.GetValue(v), map, depth + 1) : f.GetValue(v));
                return n;
            }
            return v;
        }
    }
}
