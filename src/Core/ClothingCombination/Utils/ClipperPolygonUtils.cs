using System.Collections.Generic;
using Slash.Math.Algebra.Vectors;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Utils {

	public static class ClipperPolygonUtils {

		#region Public Methods

		/// <summary>
		/// Shoelace-style sum over edges including the closing edge; a positive sum counts as
		/// clockwise, and an empty list gives false.
		/// </summary>
		public static bool IsPolygonClockwise(IList<ContourPoint> polygon) {
			float sum = 0.0f;
			for (int i = 0; i < polygon.Count; i++) {
				ContourPoint v1 = polygon[i];
				ContourPoint v2 = polygon[(i + 1) % polygon.Count];
				// With Y pointing down the sign is reversed, so callers rely on this exact sign
				// convention.
				sum += (v2.X - v1.X) * (v2.Y + v1.Y);
			}

			return sum > 0;
		}

		/// <summary>
		/// Check if the given polygon is clockwise or counterclockwise
		/// https://stackoverflow.com/a/1165943/6562709
		/// </summary>
		/// <returns>true - clockwise, false - counterclockwise</returns>
		public static bool IsPolygonClockwise(IList<Vector2I> polygon) {
			float sum = 0.0f;
			for (int i = 0; i < polygon.Count; i++) {
				Vector2I v1 = polygon[i];
				Vector2I v2 = polygon[(i + 1) % polygon.Count];
				// Integer products are computed in int before being added to the float sum, so
				// very large coordinates can overflow.
				sum += (v2.X - v1.X) * (v2.Y + v1.Y);
			}
			return sum > 0;
		}

		/// <summary>
		/// Check if the given polygon is clockwise or counterclockwise
		/// https://stackoverflow.com/a/1165943/6562709
		/// </summary>
		/// <returns>true - clockwise, false - counterclockwise</returns>
		public static bool IsPolygonClockwise(IList<Vector2F> polygon) {
			float sum = 0.0f;
			for (int i = 0; i < polygon.Count; i++) {
				Vector2F v1 = polygon[i];
				Vector2F v2 = polygon[(i + 1) % polygon.Count];
				sum += (v2.X - v1.X) * (v2.Y + v1.Y);
			}
			return sum > 0;
		}

		#endregion
	}
}
