// Stand-in for the engine's UnityEngine.Mathf and Rect (outside code, not in this repository):
// float math helpers and an axis-aligned rectangle, real math.
using System;
using System.Globalization;

namespace UnityEngine {
	/// <summary>
	/// Gives float helpers and an axis-aligned rectangle computed with System.Math, matching
	/// Unity's results apart from Approximately.
	/// </summary>
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Epsilon = float.Epsilon;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		/// <summary>1 for zero and positive values, -1 for negative ones.</summary>
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		/// <summary>Rounds half to even, like Math.Round.</summary>
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static float Round(float f) { return (float)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static int Clamp(int value, int min, int max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		/// <summary>
		/// The absolute floor here is 1e-30, unlike Unity, which uses eight times Mathf.Epsilon; so
		/// 0 and 1e-35 count as equal here but not in Unity.
		/// </summary>
		public static bool Approximately(float a, float b) {
			return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1e-30f);
		}
	}

	public struct Rect : IEquatable<Rect> {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return this.x; } }
		public float yMin { get { return this.y; } }
		public float xMax { get { return this.x + this.width; } }
		public float yMax { get { return this.y + this.height; } }
		public Vector2 position { get { return new Vector2(this.x, this.y); } }
		public Vector2 size { get { return new Vector2(this.width, this.height); } }

		public bool Contains(Vector2 point) {
			return point.x >= this.xMin && point.x < this.xMax && point.y >= this.yMin && point.y < this.yMax;
		}

		public static bool operator ==(Rect a, Rect b) { return a.Equals(b); }
		public static bool operator !=(Rect a, Rect b) { return !a.Equals(b); }

		public bool Equals(Rect other) {
			return this.x.Equals(other.x) && this.y.Equals(other.y) && this.width.Equals(other.width) && this.height.Equals(other.height);
		}

		public override bool Equals(object obj) { return obj is Rect other && this.Equals(other); }
		public override int GetHashCode() { return HashCode.Combine(this.x, this.y, this.width, this.height); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", this.x, this.y, this.width, this.height);
		}
	}
}
