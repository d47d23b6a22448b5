// Stand-in for UnityEngine.Transform (Unity engine): the hierarchy (parent, children, Find) and local/world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Local position, rotation and scale are the stored state: world values are composed up the
    /// parent chain, and a world value that is set is converted into the parent's space. World
    /// scale here is only the per-axis product of local scales, ignoring rotation, unlike Unity's
    /// lossyScale, which also takes rotated parents into account.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = new Vector3(1, 1, 1);

        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : Mul(parentT.rotation, lr);
            set => lr = parentT == null ? value : Mul(Inv(parentT.rotation), value);
        }
        internal Vector3 lossyScale
        {
            get { var p = parentT == null ? new Vector3(1, 1, 1) : parentT.lossyScale; return new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z); }
        }
        internal Vector3 forward => Rot(rotation, new Vector3(0, 0, 1));

        public Transform parent { get => parentT; set => SetParent(value, true); }
        internal Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 wp = position, wl = lossyScale;
            Quaternion wr = rotation;
            Engine.ChangeActive(go, () =>
            {
                parentT?.children.Remove(this);
                parentT = p;
                p?.children.Add(this);
            });
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                var ps = p == null ? new Vector3(1, 1, 1) : p.lossyScale;
                ls = new Vector3(Div(wl.x, ps.x), Div(wl.y, ps.y), Div(wl.z, ps.z));
            }
        }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                Transform found = null;
                foreach (var c in t.children) if (c.go.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
        public Transform FindChild(string name) => Find(name);

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = Add(lp, Rot(lr, new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z)));
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            var v = Rot(Inv(lr), new Vector3(p.x - lp.x, p.y - lp.y, p.z - lp.z));
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        public void Translate(Vector3 translation) => position = Add(position, Rot(rotation, translation));

        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Add(Vector3 a, Vector3 b) => a + b;
        static Quaternion Mul(Quaternion a, Quaternion b) => a * b;
        static Quaternion Inv(Quaternion q) => Quaternion.Inverse(q);
        static Vector3 Rot(Quaternion q, Vector3 v) => q * v;
    }
}
