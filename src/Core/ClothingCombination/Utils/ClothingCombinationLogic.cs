/*
 * Intersects a horizontal search from a transition point with a clothing contour and records
 * whether the hit lies outside or inside, preferring the outside hit.
 */
using Slash.Math.Algebra.Vectors;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Utils {

	public class TransitionContourIntersection {

		#region Properties

		/// <summary>
		/// Falls back to the inside point only when there is no outside point, and is null when
		/// neither search hit.
		/// </summary>
		public Vector2F? ContourPoint {
			get { return ContourOutsidePoint ?? ContourInsidePoint; }
		}

		public Vector2F? ContourInsidePoint {
			get; set;
		}

		public Vector2F? ContourOutsidePoint {
			get; set;
		}

		public bool IsContourOutside {
			get { return ContourOutsidePoint != null; }
		}

		public Vector2I TransitionPoint {
			get; set;
		}

		#endregion
	}

	public static class ClothingCombinationLogic {

		#region Public Methods

		public static TransitionContourIntersection IntersectLayers(Vector2I transitionPoint,
			int transitionDirectionX, ClothingContour clothingContour) {
			// The outside hit is the furthest intersection searched opposite to
			// transitionDirectionX, so direction 1 searches with -1. The nearest intersection
			// along the direction itself is searched only when that fails, so at most one of the
			// two points is set.
			Vector2F? intersectionOutside =
				clothingContour.FindFurthestIntersection(transitionPoint, transitionDirectionX * -1);
			Vector2F? intersectionInside = null;
			if (intersectionOutside == null) {
				intersectionInside =
					clothingContour.FindNearestIntersection(transitionPoint, transitionDirectionX);
			}

			return new TransitionContourIntersection {
				TransitionPoint = transitionPoint,
				ContourOutsidePoint = intersectionOutside,
				ContourInsidePoint = intersectionInside
			};
		}

		#endregion
	}
}
