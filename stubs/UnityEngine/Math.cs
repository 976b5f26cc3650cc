// Stand-in for Unity's value types and maths: Vector3, Color, Rect, Bounds, RaycastHit, Mathf, Random.
using System;

namespace UnityEngine {

public struct Vector3 {
    public float x, y, z;
    public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
    public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
    /// <summary>
    /// Parts print in full float form; Unity's ToString rounds each part to fixed decimals.
    /// </summary>
    public override string ToString () { return string.Format("({0}, {1}, {2})", x, y, z); }
}

public struct Color {
    public float r, g, b, a;
    public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white { get { return new Color(1, 1, 1); } }
    public static Color red { get { return new Color(1, 0, 0); } }
    public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
}

public struct Rect {
    public float x, y, width, height;
    public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public static bool operator == (Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
    public static bool operator != (Rect a, Rect b) { return !(a == b); }
}

public struct Bounds {
    public Vector3 center, extents;
    public Bounds (Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
    public Vector3 min { get { return center - extents; } }
    public Vector3 max { get { return center + extents; } }
    /// <summary>
    /// z is ignored, so a point outside the box in depth still counts as inside; Unity's Contains
    /// tests all three axes.
    /// </summary>
    public bool Contains (Vector3 p) { return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y; }
}

public struct RaycastHit {
    public Vector3 point;
}

public static class Mathf {
    public static int Abs (int value) { return Math.Abs(value); }
    public static int Min (int a, int b) { return Math.Min(a, b); }
    public static float Min (float a, float b) { return Math.Min(a, b); }
    public static int Max (int a, int b) { return Math.Max(a, b); }
    public static float Max (float a, float b) { return Math.Max(a, b); }
    public static int FloorToInt (float f) { return (int)Math.Floor(f); }
    public static int RoundToInt (float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
    public static bool Approximately (float a, float b) { return Math.Abs(a - b) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1e-45f * 8); }
    public static float Clamp (float f, float min, float max) { return f < min ? min : f > max ? max : f; }
    public static float Clamp01 (float f) { return Clamp(f, 0, 1); }
    public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01(t); }
}

public static class Random {
    static System.Random random = new System.Random();
    /// <summary>
    /// NextDouble stays below 1, so max comes out only through float rounding; Unity's float Range
    /// includes both ends.
    /// </summary>
    public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    /// <summary>The upper end is excluded.</summary>
    public static int Range (int min, int max) { return max <= min ? min : random.Next(min, max); }
}
}
