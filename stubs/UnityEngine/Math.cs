// Stand-in for the Unity engine (not Unity's code): vectors, rotations, colours and the math
// helpers that the game's scripts call, written from those calls.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static bool operator == (Vector2 a, Vector2 b) => (a - b).x * (a - b).x + (a - b).y * (a - b).y < 1e-10f;
		public static bool operator != (Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static Vector2 Lerp (Vector2 a, Vector2 b, float t) {
			t = Mathf.Clamp01 (t);
			return new Vector2 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
		public override bool Equals (object o) => o is Vector2 v && v.x == x && v.y == y;
		public override int GetHashCode () => HashCode.Combine (x, y);
		public override string ToString () => $"({x:F2}, {y:F2})";
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public float this[int i] {
			get => i == 0 ? x : i == 1 ? y : z;
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => Mathf.Sqrt (sqrMagnitude);
		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => LerpUnclamped (a, b, Mathf.Clamp01 (t));
		public static Vector3 LerpUnclamped (Vector3 a, Vector3 b, float t) => a + (b - a) * t;

		/// <summary>Eases toward target like a critically damped spring that settles in about smoothTime.</summary>
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			float dt = Time.deltaTime;
			if (dt <= 0) {
				return current;
			}
			smoothTime = Mathf.Max (0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * dt;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = current - target;
			Vector3 temp = (currentVelocity + change * omega) * dt;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			Vector3 output = target + (change + temp) * decay;
			if (Dot (target - current, output - target) > 0) {
				output = target;
				currentVelocity = zero;
			}
			return output;
		}
		public override bool Equals (object o) => o is Vector3 v && v.x == x && v.y == y && v.z == z;
		public override int GetHashCode () => HashCode.Combine (x, y, z);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		public static Quaternion AngleAxis (float degrees, Vector3 axis) {
			float half = degrees * Mathf.Deg2Rad * 0.5f;
			Vector3 a = axis.normalized * Mathf.Sin (half);
			return new Quaternion (a.x, a.y, a.z, Mathf.Cos (half));
		}

		/// <summary>Turns about z, then x, then y.</summary>
		public static Quaternion Euler (float x, float y, float z) =>
			AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);

		public Vector3 eulerAngles {
			get {
				float m02 = 2 * (x * z + w * y), m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				float m12 = 2 * (y * z - w * x), m22 = 1 - 2 * (x * x + y * y);
				float m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - w * y);
				float ex = Mathf.Asin (Mathf.Clamp (-m12, -1f, 1f));
				float ey, ez;
				if (Mathf.Abs (m12) < 0.9999f) {
					ey = Mathf.Atan2 (m02, m22);
					ez = Mathf.Atan2 (m10, m11);
				} else {
					ey = Mathf.Atan2 (-m20, m00);
					ez = 0;
				}
				return new Vector3 (Wrap (ex * Mathf.Rad2Deg), Wrap (ey * Mathf.Rad2Deg), Wrap (ez * Mathf.Rad2Deg));
			}
		}

		static float Wrap (float a) {
			a %= 360f;
			if (a < 0) a += 360f;
			return a >= 359.9995f ? 0 : a;
		}

		public static Quaternion LookRotation (Vector3 forward) => LookRotation (forward, Vector3.up);
		public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
			Vector3 f = forward.normalized;
			if (f == Vector3.zero) {
				return identity;
			}
			Vector3 r = Vector3.Cross (up, f).normalized;
			if (r == Vector3.zero) {
				r = Vector3.right;
			}
			Vector3 u = Vector3.Cross (f, r);
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0) {
				float s = Mathf.Sqrt (trace + 1f) * 2f;
				q = new Quaternion ((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = Mathf.Sqrt (1f + m00 - m11 - m22) * 2f;
				q = new Quaternion (0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = Mathf.Sqrt (1f + m11 - m00 - m22) * 2f;
				q = new Quaternion ((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = Mathf.Sqrt (1f + m22 - m00 - m11) * 2f;
				q = new Quaternion ((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return q.Normalized ();
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01 (t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			if (dot > 0.9995f) {
				return new Quaternion (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Normalized ();
			}
			float theta = Mathf.Acos (dot);
			float sa = Mathf.Sin ((1 - t) * theta) / Mathf.Sin (theta), sb = Mathf.Sin (t * theta) / Mathf.Sin (theta);
			return new Quaternion (a.x * sa + b.x * sb, a.y * sa + b.y * sb, a.z * sa + b.z * sb, a.w * sa + b.w * sb);
		}

		Quaternion Normalized () {
			float m = Mathf.Sqrt (x * x + y * y + z * z + w * w);
			return m > 0 ? new Quaternion (x / m, y / m, z / m, w / m) : identity;
		}
		public override string ToString () => $"({x:F5}, {y:F5}, {z:F5}, {w:F5})";
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp (int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01 (float v) => Clamp (v, 0f, 1f);
		/// <summary>
		/// Halves round away from zero here, so 2.5 gives 3; Unity rounds a half to the even
		/// number, so 2.5 gives 2.
		/// </summary>
		public static int RoundToInt (float f) => (int)Math.Round (f, MidpointRounding.AwayFromZero);
		public static int FloorToInt (float f) => (int)Math.Floor (f);
		public static float Floor (float f) => (float)Math.Floor (f);
		public static float Sqrt (float f) => (float)Math.Sqrt (f);
		public static float Abs (float f) => Math.Abs (f);
		public static float Min (float a, float b) => a < b ? a : b;
		public static float Max (float a, float b) => a > b ? a : b;
		public static float Sin (float f) => (float)Math.Sin (f);
		public static float Cos (float f) => (float)Math.Cos (f);
		public static float Asin (float f) => (float)Math.Asin (f);
		/// <summary>
		/// The input is clamped to -1..1 first, so 1.0001 gives 0 here instead of the NaN that
		/// Unity's Mathf.Acos returns.
		/// </summary>
		public static float Acos (float f) => (float)Math.Acos (Clamp (f, -1f, 1f));
		public static float Atan2 (float y, float x) => (float)Math.Atan2 (y, x);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		/// <summary>
		/// A difference of exactly -180 stays -180 here (DeltaAngle (180, 0) gives -180), while
		/// Unity wraps the result into (-180, 180] and gives 180.
		/// </summary>
		public static float DeltaAngle (float a, float b) {
			float d = (b - a) % 360f;
			if (d > 180f) d -= 360f;
			if (d < -180f) d += 360f;
			return d;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random ();
		/// <summary>
		/// This uses System.Random, so a seed gives other numbers than the same seed gives in
		/// Unity, whose generator is a different algorithm.
		/// </summary>
		public static void InitState (int seed) { generator = new System.Random (seed); }
		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range (int min, int max) => max <= min ? min : generator.Next (min, max);
		/// <summary>A number from min to max, both included.</summary>
		public static float Range (float min, float max) => min + (float)generator.NextDouble () * (max - min);
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1, 1, 1, 1);
		public static Color red => new Color (1, 0, 0, 1);
		public static Color Lerp (Color x, Color y, float t) {
			t = Mathf.Clamp01 (t);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Rect (Vector2 position, Vector2 size) : this (position.x, position.y, size.x, size.y) { }
	}
}
