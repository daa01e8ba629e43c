// Stand-in for the Unity engine: the value types (Vector2, Vector3, Quaternion, Color, Rect, Touch),
// Mathf and the enums that the game names.
using System;

namespace UnityEngine {

	/// <summary>
	/// In Unity, normalized gives zero for any vector shorter than 1e-5 (Vector3 does the same
	/// below); this stub gives zero only when the magnitude is exactly 0, so tiny vectors are still
	/// scaled up to length 1.
	/// </summary>
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 up {
			get { return new Vector2 (0, 1); }
		}

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y); }
		}

		public Vector2 normalized {
			get { return magnitude > 0 ? this / magnitude : new Vector2 (0, 0); }
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.x, -a.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get { return magnitude > 0 ? this / magnitude : new Vector3 (0, 0, 0); }
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion (0, 0, 0, 1); }
		}

		// Unity's order: z first, then x, then y
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, 0, 1, 0) * AngleAxis (x, 1, 0, 0) * AngleAxis (z, 0, 0, 1);
		}

		// The angles in degrees, from 0 to 360, that Euler turns back into this rotation
		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin (Math.Max (-1.0, Math.Min (1.0, 2.0 * (w * x - y * z))));
				double ey = Math.Atan2 (2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
				double ez = Math.Atan2 (2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians) {
			double degrees = radians * 180.0 / Math.PI;
			return (float)(degrees < 0 ? degrees + 360.0 : degrees);
		}

		static Quaternion AngleAxis (float degrees, float ax, float ay, float az) {
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Cross (u, v);
			return v + q.w * t + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// Escape has the value 0 here, while Unity's KeyCode.Escape is 27, so only the name matches
	/// Unity and not the number.
	/// </summary>
	public enum KeyCode { Escape }

	/// <summary>
	/// Unity numbers these platforms with gaps (WindowsEditor is 7 and Android is 11); here they
	/// run on from 0, so casts to or from int differ from Unity.
	/// </summary>
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public enum ForceMode2D { Force, Impulse }
}
