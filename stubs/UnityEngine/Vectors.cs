// Stand-in for the engine's UnityEngine.Vector2/Vector3/Vector4 (outside code, not in this repository):
// plain float vectors with real math, written from the callers in src/.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 : IEquatable<Vector2> {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public float sqrMagnitude { get { return this.x * this.x + this.y * this.y; } }
		public float magnitude { get { return (float)Math.Sqrt(this.sqrMagnitude); } }

		public Vector2 normalized {
			get {
				float m = this.magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public static float Distance(Vector2 a, Vector2 b) {
			return (a - b).magnitude;
		}

		public static float Dot(Vector2 a, Vector2 b) {
			return a.x * b.x + a.y * b.y;
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) {
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public bool Equals(Vector2 other) { return this.x.Equals(other.x) && this.y.Equals(other.y); }
		public override bool Equals(object obj) { return obj is Vector2 other && this.Equals(other); }
		public override int GetHashCode() { return HashCode.Combine(this.x, this.y); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", this.x, this.y);
		}
	}

	public struct Vector3 : IEquatable<Vector3> {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0f) {
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float sqrMagnitude { get { return this.x * this.x + this.y * this.y + this.z * this.z; } }
		public float magnitude { get { return (float)Math.Sqrt(this.sqrMagnitude); } }

		public Vector3 normalized {
			get {
				float m = this.magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>Component-wise product.</summary>
		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public bool Equals(Vector3 other) { return this.x.Equals(other.x) && this.y.Equals(other.y) && this.z.Equals(other.z); }
		public override bool Equals(object obj) { return obj is Vector3 other && this.Equals(other); }
		public override int GetHashCode() { return HashCode.Combine(this.x, this.y, this.z); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", this.x, this.y, this.z);
		}
	}

	public struct Vector4 : IEquatable<Vector4> {
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

		public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
		public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
		public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
		/// <summary>
		/// This stub compares the components exactly. Unity's Vector4 == counts vectors as equal
		/// when the squared length of their difference is below 1e-10, as Vector2 and Vector3 == do
		/// here. So Vector4 values that differ only by rounding compare unequal in this stub.
		/// </summary>
		public static bool operator ==(Vector4 a, Vector4 b) { return a.Equals(b); }
		public static bool operator !=(Vector4 a, Vector4 b) { return !a.Equals(b); }

		public bool Equals(Vector4 other) {
			return this.x.Equals(other.x) && this.y.Equals(other.y) && this.z.Equals(other.z) && this.w.Equals(other.w);
		}

		public override bool Equals(object obj) { return obj is Vector4 other && this.Equals(other); }
		public override int GetHashCode() { return HashCode.Combine(this.x, this.y, this.z, this.w); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", this.x, this.y, this.z, this.w);
		}
	}
}
