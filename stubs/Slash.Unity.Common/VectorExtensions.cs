// Stand-in for Slash.Unity.Common.Math (outside code, not in this repository): conversions from the
// Slash.Math vectors to the engine's vectors.
using Slash.Math.Algebra.Vectors;
using UnityEngine;

namespace Slash.Unity.Common.Math {
	public static class VectorExtensions {
		public static Vector2 ToVector2(this Vector2F vector) {
			return new Vector2(vector.X, vector.Y);
		}

		public static Vector2 ToVector2(this Vector2I vector) {
			return new Vector2(vector.X, vector.Y);
		}

		/// <summary>x to x, y to y, z = 0.</summary>
		public static Vector3 ToVector3XY(this Vector2F vector) {
			return new Vector3(vector.X, vector.Y, 0f);
		}

		public static Vector3 ToVector3XY(this Vector2F vector, float z) {
			return new Vector3(vector.X, vector.Y, z);
		}

		public static Vector3 ToVector3XY(this Vector2I vector) {
			return new Vector3(vector.X, vector.Y, 0f);
		}

		public static Vector3 ToVector3XY(this Vector2I vector, float z) {
			return new Vector3(vector.X, vector.Y, z);
		}
	}
}
