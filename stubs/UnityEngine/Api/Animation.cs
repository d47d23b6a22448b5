// Stand-in for UnityEngine legacy animation (Unity engine): Animation/AnimationState/AnimationClip keep state (no curves run; a clip plays for its length in game time), AnimationCurve evaluates for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        Keyframe[] k;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public Keyframe[] keys { get => (Keyframe[])k.Clone(); set => k = (value ?? new Keyframe[0]).OrderBy(x => x.time).ToArray(); }
        public int length => k.Length;
        public Keyframe this[int i] => k[i];

        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            float s = t1 == t0 ? 0 : (v1 - v0) / (t1 - t0);
            return new AnimationCurve(new Keyframe(t0, v0, 0, s), new Keyframe(t1, v1, s, 0));
        }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) =>
            new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));

        // Cubic Hermite between neighbouring keys, clamped outside them.
        public float Evaluate(float t)
        {
            if (k.Length == 0) return 0;
            if (t <= k[0].time) return k[0].value;
            if (t >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 0;
            while (t > k[i + 1].time) i++;
            Keyframe a = k[i], b = k[i + 1];
            float dt = b.time - a.time, u = (t - a.time) / dt, u2 = u * u, u3 = u2 * u;
            return (2 * u3 - 3 * u2 + 1) * a.value + (u3 - 2 * u2 + u) * dt * a.outTangent
                 + (-2 * u3 + 3 * u2) * b.value + (u3 - u2) * dt * b.inTangent;
        }
    }

    public class AnimationClip : Object
    {
        readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();
        public bool legacy { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => curves.Values.Select(c => c.length > 0 ? c[c.length - 1].time : 0).DefaultIfEmpty(0).Max();
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) =>
            curves[relativePath + "|" + type?.Name + "|" + propertyName] = curve;
    }

    /// <summary>
    /// Unlike Unity's AnimationState, this one has no time, speed, normalizedTime or weight, so a
    /// state's progress comes only from startTime and its clip's length.
    /// </summary>
    public class AnimationState
    {
        internal float startTime;
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip.length;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public WrapMode wrapMode { get; set; }
        public AnimationClip clip { get; set; }

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public IEnumerator GetEnumerator() => states.GetEnumerator();

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
        }
        public void RemoveClip(AnimationClip clip) => states.RemoveAll(s => s.clip == clip);
        public void RemoveClip(string name) => states.RemoveAll(s => s.name == name);
        public AnimationClip GetClip(string name) => this[name]?.clip;

        public bool Play() => clip != null ? Play(states.FirstOrDefault(s => s.clip == clip)?.name ?? "") : false;
        public bool Play(string name)
        {
            var st = this[name];
            if (st == null) return false;
            foreach (var s in states) if (s.layer == st.layer) s.enabled = false;
            st.enabled = true;
            st.startTime = Time.time;
            return true;
        }
        public void Stop() { foreach (var s in states) s.enabled = false; }
        public void Stop(string name) { var s = this[name]; if (s != null) s.enabled = false; }

        // A looping state plays until stopped; any other plays for its clip's length (at least the frame it started in).
        public bool isPlaying => states.Any(Running);
        bool Running(AnimationState s)
        {
            if (!s.enabled) return false;
            WrapMode m = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
            if (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever) return true;
            float t = Time.time - s.startTime;
            return t <= 0 || t < s.length;
        }
    }
}
