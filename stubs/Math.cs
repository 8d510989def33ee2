// Stand-in for the Unity engine: vectors, rotations, colours and rectangles, written from what
// the game's scripts and the start call. It is no part of the game.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public float magnitude {
			get { return MathF.Sqrt(Dot(this, this)); }
		}

		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this * (1f / magnitude) : zero; }
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>
	/// Euler angles are degrees, turned about z, then x, then y; positive x tilts forward down.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;
		const float degrees = 180f / MathF.PI;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(axis, v) * 2f;
			return v + t * q.w + Vector3.Cross(axis, t);
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		static Quaternion Turn (float angle, float x, float y, float z) {
			float s = MathF.Sin(angle / degrees / 2f);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(angle / degrees / 2f));
		}

		public static Quaternion Euler (Vector3 euler) {
			return Turn(euler.y, 0f, 1f, 0f) * Turn(euler.x, 1f, 0f, 0f) * Turn(euler.z, 0f, 0f, 1f);
		}

		public Vector3 eulerAngles {
			get {
				float pitch = MathF.Asin(Math.Clamp(2f * (w * x - y * z), -1f, 1f));
				float yaw = MathF.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y));
				float roll = MathF.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z));
				return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
			}
		}

		static float Wrap (float radians) {
			float angle = radians * degrees;
			return angle < 0f ? angle + 360f : angle;
		}

		public static Quaternion LookRotation (Vector3 forward) {
			float flat = MathF.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler(new Vector3(-MathF.Atan2(forward.y, flat), MathF.Atan2(forward.x, forward.z), 0f) * degrees);
		}

		static float Dot (Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static float Angle (Quaternion a, Quaternion b) {
			return 2f * MathF.Acos(MathF.Min(MathF.Abs(Dot(a, b)), 1f)) * degrees;
		}

		/// <summary>Turns from toward to by at most maxDegreesDelta, along the shorter way.</summary>
		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			float angle = Angle(from, to);
			if(angle <= maxDegreesDelta) return to;
			float sign = Dot(from, to) < 0f ? -1f : 1f;
			float half = angle / degrees / 2f, part = maxDegreesDelta / angle;
			float a = MathF.Sin((1f - part) * half) / MathF.Sin(half), b = sign * MathF.Sin(part * half) / MathF.Sin(half);
			return new Quaternion(from.x * a + to.x * b, from.y * a + to.y * b, from.z * a + to.z * b, from.w * a + to.w * b);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Unity's Color.yellow is (1, 0.92, 0.016, 1), but this stub gives pure (1, 1, 0, 1).
		/// </summary>
		public static Color yellow { get { return new Color(1f, 1f, 0f, 1f); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Unity's Rect also lets xMin, xMax, yMin and yMax be set; here they can only be read, as
		/// sums of x, y, width and height.
		/// </summary>
		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
	}
}
