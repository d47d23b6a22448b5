// Stand-in API of this project (not Unity's): the world that host/ and tests drive - life cycle, frame loop, coroutines, scene loading, input, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Fixed frame step in seconds of game time.
        public static float FrameTime = 1f / 30;
        // Builds the root objects of the named scene; set by the host.
        public static Action<string> SceneBuilder;
        // Scene names in build order (index = Application.loadedLevel).
        public static readonly List<string> SceneNames = new List<string>();
        public static bool QuitRequested { get; internal set; }
        // Application.platform (a test may set the device's); LinuxPlayer after Reset.
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        internal static string persistentDataPath;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<ScriptableObject> scriptables = new List<ScriptableObject>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static int batch;
        static (string name, int index, AsyncOperation op)? pendingLoad;

        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }
        enum Phase { Fixed, Update, EndOfFrame }

        // A fresh world: every object dropped (no callbacks), time 0, PlayerPrefs reloaded from persistentDataPath.
        public static void Reset(string persistentDataPath = null)
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); pendingAwake.Clear(); scriptables.Clear();
            batch = 0; pendingLoad = null; QuitRequested = false; Platform = RuntimePlatform.LinuxPlayer;
            Engine.persistentDataPath = persistentDataPath;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Resources.Reset(); Application.Reset();
        }

        // Loads a scene at once (the first scene); the code's own loads happen at the end of the frame.
        public static void LoadScene(string name) => DoLoad(name, SceneNames.IndexOf(name), null);

        public static void Step()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            var list = Behaviours();
            foreach (var m in list)
                if (Object.Alive(m) && m.isActiveAndEnabled && !m.started) { m.started = true; Call(m, "Start"); }
            // FixedUpdate runs exactly once per Step, at the same fixed time step as Update,
            // unlike Unity, which calls it zero or more times per frame at its own fixed timestep.
            ForEach(list, "FixedUpdate");
            RunCoroutines(Phase.Fixed);
            ForEach(list, "Update");
            RunInvokes();
            RunCoroutines(Phase.Update);
            ForEach(list, "LateUpdate");
            ForEach(list, "OnGUI");
            RunCoroutines(Phase.EndOfFrame);
            // Destroy requests take effect only here, after the end-of-frame coroutines, while
            // Unity destroys before rendering; a WaitForEndOfFrame coroutine here can still reach
            // an object destroyed earlier in the same frame.
            ProcessDestroys();
            if (pendingLoad is var (name, index, op)) { pendingLoad = null; DoLoad(name, index, op); }
        }
        public static void RunFrames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Step(); }
        public static void RunSeconds(float seconds) { float end = Time.realtimeSinceStartup + seconds; while (Time.realtimeSinceStartup < end - 1e-4f && !QuitRequested) Step(); }
        public static bool RunUntil(Func<bool> done, float maxSeconds = 60)
        {
            float end = Time.realtimeSinceStartup + maxSeconds;
            while (!done()) { if (Time.realtimeSinceStartup >= end || QuitRequested) return false; Step(); }
            return true;
        }

        // Pointer (mouse and first touch): the state Input reads from the next frame on.
        public static void SetPointer(Vector2 position, bool down) { Input.pointerPos = position; Input.pointerHeld = down; }
        public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
        // A tap: pointer down for one frame, up the next.
        public static void Tap(Vector2 position) { SetPointer(position, true); Step(); SetPointer(position, false); Step(); }

        // Quits as Unity does: OnApplicationQuit to every live object, objects torn down, PlayerPrefs saved.
        public static void Quit()
        {
            foreach (var m in Behaviours()) Call(m, "OnApplicationQuit");
            foreach (var g in objects.Where(g => g.transform.parentT == null).ToArray()) DestroyNow(g);
            PlayerPrefs.Save();
            QuitRequested = true;
        }
        public static void Pause(bool paused) { foreach (var m in Behaviours()) Call(m, "OnApplicationPause", paused); }

        // ---- objects and life cycle
        internal static List<MonoBehaviour> Behaviours() => objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static IEnumerable<Object> FindLive(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject)) return objects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy)).ToArray();
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return scriptables.Where(s => !s.destroyed && type.IsInstanceOfType(s)).ToArray();
            return objects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy))
                .SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        internal static Component AddComponent(GameObject g, Type t)
        {
            if (t == null) { Debug.LogError("AddComponent: no such script"); return null; }
            if (t == typeof(Transform)) return g.transform;
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && !need.IsAbstract && g.GetComponent(need) == null) AddComponent(g, need);
            Component c;
            try { c = (Component)Activator.CreateInstance(t, true); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            c.go = g;
            g.components.Add(c);
            FillReferences(c);
            if (!g.isAsset) Activate(c);
            return c;
        }

        internal static void BeginBatch() => batch++;
        internal static void EndBatch()
        {
            if (--batch > 0) return;
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (var c in list) Wake(c);
        }
        internal static void Activate(Component c) { if (batch > 0) pendingAwake.Add(c); else Wake(c); }

        static void Wake(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed || c.go.isAsset || !c.go.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; if (b is MonoBehaviour m) Call(m, "Awake"); }
            if (b.enabledFlag && !b.onEnabled && !b.destroyed && b.go.activeInHierarchy) { b.onEnabled = true; if (b is MonoBehaviour m) Call(m, "OnEnable"); }
        }
        static void Sleep(Component c, bool deactivated)
        {
            if (!(c is Behaviour b)) return;
            if (b.onEnabled) { b.onEnabled = false; if (b is MonoBehaviour m) Call(m, "OnDisable"); }
            if (deactivated && b is MonoBehaviour mb) StopCoroutines(co => co.owner == mb);
        }

        internal static void ChangeActive(GameObject g, Action change)
        {
            if (g.isAsset) { change(); return; }
            var tree = g.Tree(true).ToList();
            var before = tree.Select(x => x.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now == before[i] || tree[i].destroyed) continue;
                foreach (var c in tree[i].components.ToArray()) if (now) Activate(c); else Sleep(c, true);
            }
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (b.go == null || b.destroyed || b.go.isAsset) return;
            if (b.enabledFlag) Wake(b); else Sleep(b, false);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is null) return;
            destroyQueue.Add((obj, Time.time + t));
        }
        static void ProcessDestroys()
        {
            var due = destroyQueue.Where(d => d.at <= Time.time + 1e-5f).ToList();
            destroyQueue.RemoveAll(d => d.at <= Time.time + 1e-5f);
            foreach (var d in due) DestroyNow(d.obj);
        }
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                var tree = g.Tree(true).ToList();
                foreach (var x in tree) foreach (var c in x.components.ToArray()) Sleep(c, true);
                foreach (var x in tree) foreach (var c in x.components.ToArray()) if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                foreach (var x in tree)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) { c.destroyed = true; Forget(c); }
                }
                g.transform.parentT?.children.Remove(g.transform);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                Sleep(c, true);
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                Forget(c);
            }
            else o.destroyed = true;
        }
        static void Forget(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            StopCoroutines(co => co.owner == m);
            invokes.RemoveAll(i => i.owner == m);
        }

        // ---- scenes
        internal static void RequestLoad(string name, int index, AsyncOperation op)
        {
            // With SceneNames empty, any scene name is accepted and loads with index -1, whereas
            // Unity refuses a scene that is not in the build settings.
            if (index < 0 && SceneNames.Count > 0) { Debug.LogError("Level '" + name + "' (" + index + ") couldn't be loaded because it has not been added to the build settings."); return; }
            pendingLoad = (name, index, op);
            Application.loadingLevel = true;
        }
        static void DoLoad(string name, int index, AsyncOperation op)
        {
            Application.loadingLevel = true;
            foreach (var g in objects.Where(g => g.transform.parentT == null && !g.keepOnLoad).ToArray()) DestroyNow(g);
            Application.loadedLevelName = name;
            Application.loadedLevel = index;
            Debug.Log("[Engine] loading scene '" + name + "'");
            BeginBatch();
            try { SceneBuilder?.Invoke(name); }
            catch (Exception e) { Debug.LogException(e); }
            finally { EndBatch(); }
            if (op != null) op.done = true;
            Application.loadingLevel = false;
            foreach (var m in Behaviours()) if (Object.Alive(m) && m.go.activeInHierarchy) Call(m, "OnLevelWasLoaded", index);
        }

        // ---- messages
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return messages[(type, name)] = found;
        }
        internal static bool Call(MonoBehaviour m, string name, object arg = null)
        {
            var mi = FindMessage(m.GetType(), name);
            if (mi == null) return false;
            Invoke(m, mi, arg);
            return true;
        }
        static void Invoke(MonoBehaviour m, MethodInfo mi, object arg)
        {
            try
            {
                var ps = mi.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                // Any message method that returns an IEnumerator is started as a coroutine, even
                // Update or FixedUpdate, which Unity does not run as coroutines.
                if (mi.Invoke(m, args) is IEnumerator e) StartCoroutine(m, e, mi.Name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogError(mi.Name + ": " + e.Message); }
        }
        static void ForEach(List<MonoBehaviour> list, string name)
        {
            foreach (var m in list)
                if (m.started && Object.Alive(m) && m.isActiveAndEnabled) Call(m, name);
        }
        internal static void Send(GameObject[] targets, string name, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var g in targets)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour m && !m.destroyed && FindMessage(m.GetType(), name) is MethodInfo mi) { any = true; Invoke(m, mi, value); }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!"); return null; }
            var co = new Coroutine { owner = owner, root = routine, methodName = method };
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.root.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (co.done) return;
            if (!more) { Finish(co); return; }
            object y = co.root.Current;
            co.yieldFrame = Time.frameCount;
            co.waitOn = y;
            if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            else if (y is IEnumerator e) { var child = StartCoroutine(co.owner, e, null); co.waitOn = child != null && !child.done ? child : null; }
            else if (y is Coroutine c && c.done) co.waitOn = null;
        }
        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            foreach (var p in coroutines.Where(p => p.waitOn == co).ToArray()) Advance(p);
        }
        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(which).ToArray()) { co.done = true; coroutines.Remove(co); }
        }
        static bool Ready(Coroutine co, Phase ph)
        {
            switch (co.waitOn)
            {
                case WaitForEndOfFrame _: return ph == Phase.EndOfFrame;
                case WaitForFixedUpdate _: return ph == Phase.Fixed;
            }
            if (ph != Phase.Update) return false;
            switch (co.waitOn)
            {
                case WaitForSeconds _: return co.yieldFrame < Time.frameCount && Time.time >= co.resumeAt - 1e-5f;
                case Coroutine c: return c.done;
                case WWW w: return w.WaitDone();
                case AsyncOperation a: return a.isDone && co.yieldFrame < Time.frameCount;
                default: return co.yieldFrame < Time.frameCount;
            }
        }
        static void RunCoroutines(Phase ph)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!Object.Alive(co.owner) || !co.owner.go.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co, ph)) Advance(co);
            }
        }
        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > Time.time + 1e-5f || !invokes.Contains(inv)) continue;
                if (!Object.Alive(inv.owner)) { invokes.Remove(inv); continue; }
                invokes.Remove(inv);
                if (!Call(inv.owner, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        // ---- serialized references filled as a scene or prefab would wire them
        static readonly Dictionary<Type, FieldInfo[]> refFields = new Dictionary<Type, FieldInfo[]>();
        static readonly List<Type> fillPath = new List<Type>();
        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }
        // A class Unity creates for a serialized field: a concrete, non-generic [Serializable] class of the game (not System's, not an Object).
        internal static bool IsPlainSerializable(Type t) =>
            t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        // an element type Unity serializes in an array or List
        static bool IsElement(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsValueType && t.Assembly == typeof(Engine).Assembly) || IsPlainSerializable(t);
        // a field type Unity serializes (others are left to the constructor on Instantiate)
        internal static bool Serializes(Type t) => IsElement(t) || (t.IsArray && t.GetArrayRank() == 1 && IsElement(t.GetElementType())) || (IsList(t) && IsElement(t.GetGenericArguments()[0]));
        static bool Fillable(Type t) => t == typeof(GameObject) || t == typeof(string) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
            || IsPlainSerializable(t) || ((t.IsArray || IsList(t)) && Serializes(t));

        static void FillReferences(Component c) => Fill(c, c.go);
        // Null serialized fields of a component or of a [Serializable] object it holds, as Unity's deserialization leaves them:
        // "" for a string, an empty array/List, a new [Serializable] object (filled in turn), a child object for a component or GameObject.
        static void Fill(object target, GameObject g)
        {
            var type = target.GetType();
            if (!refFields.TryGetValue(type, out var fields))
                refFields[type] = fields = SerializedFields(type).Where(f => Fillable(f.FieldType)).ToArray();
            if (fields.Length == 0) return;
            fillPath.Add(type);
            try
            {
                foreach (var f in fields)
                {
                    var ft = f.FieldType;
                    if (!(f.GetValue(target) is null)) continue;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (IsList(ft)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (ft != typeof(GameObject) && fillPath.Any(p => ft.IsAssignableFrom(p) || p.IsAssignableFrom(ft))) continue; // a type already on the path: a cycle
                    else if (IsPlainSerializable(ft))
                    {
                        var o = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                            ? Activator.CreateInstance(ft, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(ft);
                        f.SetValue(target, o);
                        Fill(o, g);
                    }
                    else
                    {
                        // Unity leaves an unassigned GameObject or component reference null; here
                        // a child object named after the field is made instead and, for a
                        // component type, given that component, so the field is never null after
                        // Fill.
                        var child = new GameObject(f.Name, g.isAsset);
                        child.transform.SetParent(g.transform, false);
                        f.SetValue(target, ft == typeof(GameObject) ? child : (object)AddComponent(child, ft));
                    }
                }
            }
            finally { fillPath.RemoveAt(fillPath.Count - 1); }
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        // the load context this engine was loaded in: a test may run a whole game in a fresh one, as Unity reloads its domain
        static System.Runtime.Loader.AssemblyLoadContext Context => System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Engine).Assembly);
        static bool assembliesLoaded;
        // A class by full or short name in the loaded assemblies (the game's and the plugins' are loaded first).
        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            if (!assembliesLoaded)
            {
                assembliesLoaded = true;
                foreach (var n in new[] { "Assembly-CSharp", "Plugins" }) try { Context.LoadFromAssemblyName(new AssemblyName(n)); } catch (Exception) { }
            }
            foreach (var a in Context.Assemblies)
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x)) ?? t;
                if (t != null && t.FullName == name) break;
            }
            if (t != null) types[name] = t;
            return t;
        }
    }
}
