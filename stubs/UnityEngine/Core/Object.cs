// Stand-in for UnityEngine.Object (Unity engine): names, ids, Instantiate (deep copy), Destroy, Find, the null test of a destroyed object.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        static int lastId;
        /// <summary>
        /// Ids here count up from 1, while Unity gives objects created at runtime negative ids.
        /// </summary>
        int instanceId = ++lastId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        internal void NewId() => instanceId = ++lastId;
        public override int GetHashCode() => instanceId;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal static bool Alive(Object o) => o is not null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b)
        {
            bool aa = Alive(a), ba = Alive(b);
            if (!aa || !ba) return !aa && !ba;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Engine.ScheduleDestroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child is accepted here and its root is kept; Unity only accepts root GameObjects
            // and warns otherwise.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, position, rotation);

        public static Object[] FindObjectsOfType(Type type) => Engine.FindLive(type, false).ToArray();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindLive(typeof(T), false).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => Engine.FindLive(type, false).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindLive(typeof(T), false).FirstOrDefault();
    }
}
