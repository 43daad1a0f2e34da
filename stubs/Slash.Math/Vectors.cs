// Stand-in for Slash.Math.Algebra.Vectors (outside code, not in this repository): the 2D/3D value
// vectors that src/ uses, with the operators and helpers it calls. JSON holds only X, Y (, Z).
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Slash.Math.Algebra.Vectors {
	public struct Vector2F : IEquatable<Vector2F> {
		public float X;

		public float Y;

		public Vector2F(float x, float y) {
			this.X = x;
			this.Y = y;
		}

		public static Vector2F Zero {
			get { return new Vector2F(0f, 0f); }
		}

		public static Vector2F One {
			get { return new Vector2F(1f, 1f); }
		}

		[JsonIgnore]
		public float SquareMagnitude {
			get { return this.X * this.X + this.Y * this.Y; }
		}

		[JsonIgnore]
		public float Magnitude {
			get { return MathF.Sqrt(this.SquareMagnitude); }
		}

		/// <summary>Unit vector in the same direction; the zero vector stays zero.</summary>
		public Vector2F GetNormalized() {
			var magnitude = this.Magnitude;
			return magnitude > 0f ? this / magnitude : Zero;
		}

		/// <summary>Rounds each component to the nearest integer (halves to even).</summary>
		public Vector2I RoundToVector2I() {
			return new Vector2I((int)MathF.Round(this.X), (int)MathF.Round(this.Y));
		}

		/// <summary>Scales by the factor, then rounds each component.</summary>
		public Vector2I RoundToVector2I(float scale) {
			return (this * scale).RoundToVector2I();
		}

		public static Vector2F operator +(Vector2F a, Vector2F b) {
			return new Vector2F(a.X + b.X, a.Y + b.Y);
		}

		public static Vector2F operator -(Vector2F a, Vector2F b) {
			return new Vector2F(a.X - b.X, a.Y - b.Y);
		}

		public static Vector2F operator -(Vector2F a) {
			return new Vector2F(-a.X, -a.Y);
		}

		public static Vector2F operator *(Vector2F a, float f) {
			return new Vector2F(a.X * f, a.Y * f);
		}

		public static Vector2F operator *(float f, Vector2F a) {
			return a * f;
		}

		public static Vector2F operator /(Vector2F a, float f) {
			return new Vector2F(a.X / f, a.Y / f);
		}

		public static bool operator ==(Vector2F a, Vector2F b) {
			return a.Equals(b);
		}

		public static bool operator !=(Vector2F a, Vector2F b) {
			return !a.Equals(b);
		}

		public bool Equals(Vector2F other) {
			return this.X.Equals(other.X) && this.Y.Equals(other.Y);
		}

		public override bool Equals(object obj) {
			return obj is Vector2F other && this.Equals(other);
		}

		public override int GetHashCode() {
			return HashCode.Combine(this.X, this.Y);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", this.X, this.Y);
		}
	}

	public struct Vector2I : IEquatable<Vector2I> {
		public int X;

		public int Y;

		public Vector2I(int x, int y) {
			this.X = x;
			this.Y = y;
		}

		/// <summary>From a parsed coordinate list: the first two values, missing ones are 0.</summary>
		public Vector2I(params int[] values) {
			this.X = values != null && values.Length > 0 ? values[0] : 0;
			this.Y = values != null && values.Length > 1 ? values[1] : 0;
		}

		public static Vector2I Zero {
			get { return new Vector2I(0, 0); }
		}

		[JsonIgnore]
		public bool IsZero {
			get { return this.X == 0 && this.Y == 0; }
		}

		public Vector2F ToVector2F() {
			return new Vector2F(this.X, this.Y);
		}

		/// <summary>Euclidean distance.</summary>
		public float GetDistance(Vector2I other) {
			return (other - this).ToVector2F().Magnitude;
		}

		public static Vector2I operator +(Vector2I a, Vector2I b) {
			return new Vector2I(a.X + b.X, a.Y + b.Y);
		}

		public static Vector2I operator -(Vector2I a, Vector2I b) {
			return new Vector2I(a.X - b.X, a.Y - b.Y);
		}

		public static bool operator ==(Vector2I a, Vector2I b) {
			return a.Equals(b);
		}

		public static bool operator !=(Vector2I a, Vector2I b) {
			return !a.Equals(b);
		}

		public bool Equals(Vector2I other) {
			return this.X == other.X && this.Y == other.Y;
		}

		public override bool Equals(object obj) {
			return obj is Vector2I other && this.Equals(other);
		}

		public override int GetHashCode() {
			return HashCode.Combine(this.X, this.Y);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", this.X, this.Y);
		}
	}

	public struct Vector3F : IEquatable<Vector3F> {
		public float X;

		public float Y;

		public float Z;

		public Vector3F(float x, float y, float z) {
			this.X = x;
			this.Y = y;
			this.Z = z;
		}

		public static Vector3F Zero {
			get { return new Vector3F(0f, 0f, 0f); }
		}

		public bool Equals(Vector3F other) {
			return this.X.Equals(other.X) && this.Y.Equals(other.Y) && this.Z.Equals(other.Z);
		}

		public override bool Equals(object obj) {
			return obj is Vector3F other && this.Equals(other);
		}

		public override int GetHashCode() {
			return HashCode.Combine(this.X, this.Y, this.Z);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", this.X, this.Y, this.Z);
		}
	}
}

namespace Slash.Math.Algebra.Vectors.Extensions {
	/// <summary>src/ imports this namespace but calls nothing from it.</summary>
	public static class VectorExtensions {
	}
}
