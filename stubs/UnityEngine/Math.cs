// Stand-in for the Unity engine's value types: vectors, rotations, rectangles and Mathf. Rotations
// hand on to System.Numerics; Euler angles are in degrees and apply z, then x, then y, as in Unity.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
		}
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

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }

		public float magnitude {
			get { return ((N.Vector3)this).Length (); }
		}

		public static implicit operator N.Vector3 (Vector3 v) {
			return new N.Vector3 (v.x, v.y, v.z);
		}

		public static implicit operator Vector3 (N.Vector3 v) {
			return new Vector3 (v.X, v.Y, v.Z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return (N.Vector3)a - (N.Vector3)b; }
		public static Vector3 operator * (Vector3 a, float d) { return (N.Vector3)a * d; }
		public static Vector3 operator * (float d, Vector3 a) { return (N.Vector3)a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return (N.Vector3)a / d; }

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return N.Vector3.Lerp (a, b, Mathf.Clamp01 (t));
		}

		// Turns a toward b as directions, and moves the length from a's to b's.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01 (t);
			N.Vector3 axis = N.Vector3.Cross (a, b);
			if (axis.Length () < 1e-6f) {
				return Lerp (a, b, t);
			}
			float angle = (float)Math.Acos (Math.Clamp (N.Vector3.Dot (a, b) / (a.magnitude * b.magnitude), -1f, 1f));
			Vector3 turned = Quaternion.AngleAxis (angle * t * Mathf.Rad2Deg, axis) * a;
			return turned / a.magnitude * Mathf.Lerp (a.magnitude, b.magnitude, t);
		}

		/// <summary>
		/// Prints at most two decimals and drops trailing zeros, as (1, 2.5, 0), whereas Unity's
		/// ToString prints a fixed number of decimals.
		/// </summary>
		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion {

		N.Quaternion q;

		Quaternion (N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity {
			get { return new Quaternion (N.Quaternion.Identity); }
		}

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			return new Quaternion (N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis), angle * Mathf.Deg2Rad));
		}

		public static Quaternion Inverse (Quaternion rotation) {
			return new Quaternion (N.Quaternion.Inverse (rotation.q));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion (N.Quaternion.Slerp (a.q, b.q, Mathf.Clamp01 (t)));
		}

		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			N.Vector3 z = N.Vector3.Normalize (forward);
			N.Vector3 x = N.Vector3.Normalize (N.Vector3.Cross (upwards, z));
			N.Vector3 y = N.Vector3.Cross (z, x);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		// Each angle in 0 to 360.
		public Vector3 eulerAngles {
			get {
				float x = (float)Math.Asin (Math.Clamp (2 * (q.W * q.X - q.Y * q.Z), -1f, 1f));
				float y = (float)Math.Atan2 (2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = (float)Math.Atan2 (2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3 (Degrees (x), Degrees (y), Degrees (z));
			}
		}

		static float Degrees (float radians) {
			return (radians * Mathf.Rad2Deg % 360 + 360) % 360;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.q * b.q);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point) {
			return N.Vector3.Transform (point, rotation.q);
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
	}

	public static class Mathf {

		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Clamp01 (float value) {
			return Math.Clamp (value, 0f, 1f);
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp01 (t);
		}

		// Goes the short way round.
		public static float LerpAngle (float a, float b, float t) {
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180) {
				delta -= 360;
			}
			return a + delta * Clamp01 (t);
		}
	}
}
