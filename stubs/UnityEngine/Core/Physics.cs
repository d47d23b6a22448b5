// Stand-in for UnityEngine.Physics, Ray, RaycastHit, LayerMask and the colliders (Unity engine): a raycast finds the front-most box collider under a point.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        // Layers beyond Unity's built-in ones get the next free number, in the order they are first named.
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            // Unity returns -1 for a name that is not a defined layer; this stub adds the name and
            // returns its new number, giving -1 only once all 32 slots are taken.
            if (i < 0 && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
            return i;
        }
    }

    /// <summary>
    /// Only BoxCollider overrides Hit, so other colliders are never hit by a raycast here, unlike
    /// Unity.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        // Distance along the ray to this collider's shape, or null.
        internal virtual float? Hit(Ray ray) => null;
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            var d = Hit(ray);
            hitInfo = d.HasValue && d <= maxDistance ? new RaycastHit { collider = this, distance = d.Value, point = ray.GetPoint(d.Value) } : default;
            return d.HasValue && d <= maxDistance;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        internal override float? Hit(Ray ray)
        {
            // the ray in the box's local space (same parameter t), then the slab test
            var o = transform.InverseTransformPoint(ray.origin);
            var d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, c = { center.x, center.y, center.z }, s = { size.x, size.y, size.z };
            for (int i = 0; i < 3; i++)
            {
                float lo = c[i] - System.Math.Abs(s[i]) / 2, hi = c[i] + System.Math.Abs(s[i]) / 2;
                if (System.Math.Abs(dd[i]) < 1e-9f) { if (oo[i] < lo - 1e-5f || oo[i] > hi + 1e-5f) return null; continue; }
                float t1 = (lo - oo[i]) / dd[i], t2 = (hi - oo[i]) / dd[i];
                tmin = System.Math.Max(tmin, System.Math.Min(t1, t2));
                tmax = System.Math.Min(tmax, System.Math.Max(t1, t2));
            }
            if (tmax < tmin - 1e-5f || tmax < 0) return null;
            // A ray starting inside the box hits it at distance 0, whereas Unity's raycasts ignore
            // a collider that contains their origin.
            return System.Math.Max(tmin, 0);
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~4;
        static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Engine.FindLive(typeof(Collider), false))
                if (c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.Raycast(ray, out var hit, maxDistance)) hits.Add(hit);
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var all = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = all.FirstOrDefault();
            return all.Length > 0;
        }
    }
}
