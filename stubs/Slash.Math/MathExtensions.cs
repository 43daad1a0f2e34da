// Stand-in for Slash.Math.Utils (outside code, not in this repository): range checks as extension
// methods.
namespace Slash.Math.Utils {
	public static class MathExtensions {
		/// <summary>Half-open range: min &lt;= value &lt; max.</summary>
		public static bool IsWithinBounds(this int value, int min, int max) {
			return value >= min && value < max;
		}

		/// <summary>Half-open range: min &lt;= value &lt; max.</summary>
		public static bool IsWithinBounds(this float value, float min, float max) {
			return value >= min && value < max;
		}

		/// <summary>Closed range: min &lt;= value &lt;= max.</summary>
		public static bool IsWithinBoundsInclusive(this float value, float min, float max) {
			return value >= min && value <= max;
		}
	}
}
