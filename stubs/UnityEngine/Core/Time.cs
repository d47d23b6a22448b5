// Stand-in for UnityEngine.Time (Unity engine): game time that advances by a fixed step per frame, so runs are fast and repeatable.
namespace UnityEngine
{
    public static class Time
    {
        static double now;
        public static float deltaTime => Engine.FrameTime;
        public static float time => (float)now;
        public static float realtimeSinceStartup => (float)now;
        public static int frameCount { get; private set; }

        internal static void Advance(float step) { frameCount++; now += step; }
        internal static void Reset() { now = 0; frameCount = 0; }
    }
}
