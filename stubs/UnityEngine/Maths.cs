// Stand-in for the Unity engine (UnityEngine): Color, Color32, Rect, Bounds, Mathf, Random,
// AnimationCurve and Keyframe (Hermite evaluation as Unity does), real maths with Unity's semantics.
using System;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public static Color operator +(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
        public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
        public static Color operator *(Color a, float d) { return new Color(a.r * d, a.g * d, a.b * d, a.a * d); }
        public static Color operator /(Color a, float d) { return new Color(a.r / d, a.g / d, a.b / d, a.a / d); }
        public static bool operator ==(Color a, Color b) { return (Vector4)a == (Vector4)b; }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
        public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }

        public override bool Equals(object o) { return o is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a); }
        public override int GetHashCode() { return ((Vector4)this).GetHashCode(); }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
    }

    public static class Mathf
    {
        public const float PI = 3.14159274f;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float a) { return Math.Abs(a); }
        public static int Abs(int a) { return Math.Abs(a); }
        public static float Sin(float a) { return (float)Math.Sin(a); }
        public static float Cos(float a) { return (float)Math.Cos(a); }
        public static float Acos(float a) { return (float)Math.Acos(a); }
        public static float Sqrt(float a) { return (float)Math.Sqrt(a); }
        public static float Pow(float a, float p) { return (float)Math.Pow(a, p); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Floor(float a) { return (float)Math.Floor(a); }
        public static float Ceil(float a) { return (float)Math.Ceiling(a); }
        // Unity rounds halves to even, as Math.Round does.
        public static float Round(float a) { return (float)Math.Round(a); }
        public static int FloorToInt(float a) { return (int)Math.Floor(a); }
        public static int CeilToInt(float a) { return (int)Math.Ceiling(a); }
        public static int RoundToInt(float a) { return (int)Math.Round(a); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    // UnityEngine.Random: one generator for the whole engine, as in Unity.
    public static class Random
    {
        private static System.Random rng = new System.Random();

        // [0, 1], both ends inclusive as in Unity
        public static float value { get { return (float)(rng.Next(0, 0x1000001) / (double)0x1000000); } }

        // max exclusive; when max <= min, min is returned as Unity does
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        private Keyframe[] keyFrames;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])keyFrames.Clone(); }
            set
            {
                keyFrames = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(keyFrames, (a, b) => a.time.CompareTo(b.time));
            }
        }

        // Cubic Hermite between neighbouring keys, clamped outside the first and last key.
        public float Evaluate(float t)
        {
            if (keyFrames.Length == 0) return 0f;
            if (t <= keyFrames[0].time) return keyFrames[0].value;
            Keyframe last = keyFrames[keyFrames.Length - 1];
            if (t >= last.time) return last.value;
            int i = 1;
            while (keyFrames[i].time < t) i++;
            Keyframe k0 = keyFrames[i - 1], k1 = keyFrames[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            float s = (t - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            float m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return k0.value;   // stepped key
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * m0
                + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * m1;
        }
    }
}
