// Stand-in for the Unity engine: vectors, rotations, colours, Mathf and Random as the game's scripts use them.
using System;

namespace UnityEngine {

/// <summary>
/// Unlike Unity, which gives an integer range only, this Clamp takes and returns floats.
/// </summary>
public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) : this(x, y, 0) { }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	internal float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
	public void Normalize() { float m = magnitude; this = m > 1e-5f ? this * (1 / m) : new Vector3(0, 0, 0); }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public static float SqrMagnitude(Vector2 v) { return v.x * v.x + v.y * v.y; }
	public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt(SqrMagnitude(a - b)); }
	public void Normalize() { float m = (float)Math.Sqrt(SqrMagnitude(this)); this = m > 1e-5f ? this * (1 / m) : new Vector2(0, 0); }
	public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
}

// Keeps the Euler angles it was made from.
public struct Quaternion {
	/// <summary>
	/// Unlike Unity's Quaternion, which holds x, y, z and w, this keeps only the angles given to
	/// Euler. So eulerAngles reads back exactly what was passed: Euler(-10, 0, 0) gives (-10, 0, 0)
	/// here, where Unity gives (350, 0, 0).
	/// </summary>
	public Vector3 eulerAngles;
	public static Quaternion identity { get { return new Quaternion(); } }
	public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	// Turns v by the angles in Unity's order: z, then x, then y.
	internal Vector3 Rotate(Vector3 v) {
		float r = Mathf.Deg2Rad, s = Mathf.Sin(eulerAngles.z * r), c = Mathf.Cos(eulerAngles.z * r);
		v = new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
		s = Mathf.Sin(eulerAngles.x * r); c = Mathf.Cos(eulerAngles.x * r);
		v = new Vector3(v.x, c * v.y - s * v.z, s * v.y + c * v.z);
		s = Mathf.Sin(eulerAngles.y * r); c = Mathf.Cos(eulerAngles.y * r);
		return new Vector3(c * v.x + s * v.z, v.y, c * v.z - s * v.x);
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
	public static Color red { get { return new Color(1, 0, 0); } }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color green { get { return new Color(0, 1, 0); } }
	public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	/// <summary>
	/// Unity's Color.Lerp clamps t to 0..1, but this one does not, so a t outside that range
	/// extrapolates. GetPixelBilinear only passes fractions from 0 up to 1.
	/// </summary>
	internal static Color Lerp(Color p, Color q, float t) { return new Color(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t) { a = p.a + (q.a - p.a) * t }; }
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit {
	public Collider collider;
}

public struct Touch {
	public Vector2 position, deltaPosition;
}

public static class Mathf {
	public const float PI = (float)Math.PI, Deg2Rad = PI / 180;
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static float Min(float a, float b) { return a < b ? a : b; }
	public static float Max(float a, float b) { return a > b ? a : b; }
	public static int Max(int a, int b) { return a > b ? a : b; }
	public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
}

public static class Random {
	static System.Random r = new System.Random();
	public static int Range(int min, int max) { return max <= min ? min : r.Next(min, max); }
	/// <summary>
	/// Unity's float Range includes max, but here NextDouble stays below 1, so max itself is never
	/// returned.
	/// </summary>
	public static float Range(float min, float max) { return min + (float)r.NextDouble() * (max - min); }
}
}
