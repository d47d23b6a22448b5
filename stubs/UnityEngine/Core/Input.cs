// Stand-in for UnityEngine.Input (Unity engine): mouse, first touch and keys as the host or a test sets them through Engine.SetPointer/SetKey.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        internal static Vector2 pointerPos;
        internal static bool pointerHeld;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool held, wasHeld;
        static Vector2 pos, lastPos;
        static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Reset()
        {
            pointerPos = pos = lastPos = Vector2.zero;
            pointerHeld = held = wasHeld = false;
            keys.Clear(); now.Clear(); before.Clear();
        }
        internal static void BeginFrame()
        {
            wasHeld = held; held = pointerHeld;
            lastPos = pos; pos = pointerPos;
            before = now; now = new HashSet<KeyCode>(keys);
        }

        public static Vector3 mousePosition => new Vector3(pos.x, pos.y, 0);
        /// <summary>
        /// Only button 0 is tracked here; any other button reads false.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;

        /// <summary>
        /// A held mouse pointer counts as one touch here, while Unity does not list the mouse among
        /// touches.
        /// </summary>
        public static int touchCount => held || wasHeld ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
            var phase = !wasHeld ? TouchPhase.Began : !held ? TouchPhase.Ended : pos != lastPos ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = pos, deltaPosition = wasHeld ? pos - lastPos : Vector2.zero, deltaTime = Time.deltaTime, phase = phase };
        }
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };

        public static bool GetKey(KeyCode key) => now.Contains(key);

        /// <summary>
        /// Fixed here, while Unity reports the device's actual orientation.
        /// </summary>
        public static DeviceOrientation deviceOrientation => DeviceOrientation.LandscapeLeft;
    }
}
