// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera mapping screen points to the world and back.

namespace UnityEngine
{

    public class Camera : Behaviour
    {
        float? aspectSet;
        public float orthographicSize { get; set; } = 5;
        /// <summary>
        /// Private and fixed at 0.3 here, while Unity exposes nearClipPlane as a settable property
        /// with that default.
        /// </summary>
        float nearClipPlane = 0.3f;
        public float aspect { get => aspectSet ?? (float)Screen.width / Screen.height; set => aspectSet = value; }

        // The camera tagged MainCamera; a scene without one gets one at the origin.
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.FindLive(typeof(Camera), false))
                    if (((Camera)c).enabled && ((Camera)c).tag == "MainCamera") return (Camera)c;
                var go = new GameObject("Main Camera") { tag = "MainCamera" };
                go.transform.position = new Vector3(0, 0, -10);
                return go.AddComponent<Camera>();
            }
        }

        /// <summary>
        /// The viewport spans the whole screen here; Unity also applies the camera's viewport rect.
        /// </summary>
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            return transform.TransformPoint(Unscaled(new Vector3((p.x * 2 - 1) * w, (p.y * 2 - 1) * h, p.z)));
        }
        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            var l = transform.InverseTransformPoint(world);
            var s = transform.lossyScale;
            l = new Vector3(l.x * s.x, l.y * s.y, l.z * s.z);
            float h = orthographicSize, w = h * aspect;
            return new Vector3((l.x / w + 1) / 2, (l.y / h + 1) / 2, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);

        Vector3 Unscaled(Vector3 v) { var s = transform.lossyScale; return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z); }
    }
}
