/*
 * Finds where the transition points of earlier clothing layers meet the contour of a later layer.
 * FindContacts walks each earlier layer that has a transition and calls FindContact for its left
 * and right transition points. FindContact hands the geometry to
 * ClothingCombinationLogic.IntersectLayers and wraps any hit in a LookContact. FindContacts then
 * fills in the side and both bodies.
 */
using System.Collections.Generic;
using Slash.Math.Algebra.Vectors;
using Belterex.Catalog.Core.ClothingCombination.Data;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Logic {
	public static class LookContactLogic {

		#region Public Methods

		/// <summary>
		/// Returns null for a null contour or when neither intersection search hits. Side, bodies
		/// and constraints are left unset for the caller to fill.
		/// </summary>
		public static LookContact FindContact(Vector2I transitionPoint,
			int transitionDirectionX, ClothingContour clothingContour) {
			if (clothingContour == null) {
				return null;
			}

			TransitionContourIntersection contourIntersection =
				ClothingCombinationLogic.IntersectLayers(transitionPoint, transitionDirectionX,
					clothingContour);
			Vector2F? contourPoint = contourIntersection.ContourPoint;

			if (contourPoint == null) {
				return null;
			}

			return new LookContact {
				TopContourPoint = transitionPoint,
				TransitionDirectionX = transitionDirectionX,
				BottomContourPoint = contourPoint.Value
			};
		}

		/// <summary>
		/// Runs lazily as an iterator, so an out-of-range layerPosition throws only when
		/// enumeration starts. Parents are visited from layerPosition - 1 down to 0, and each gives
		/// zero, one or two contacts, left before right. Left points search with direction 1 and
		/// right points with -1.
		/// </summary>
		public static IEnumerable<LookContact> FindContacts(IList<ClothingBody> layers,
			int layerPosition) {
			ClothingBody layer = layers[layerPosition];
			for (int parentLayerPosition = layerPosition - 1; parentLayerPosition >= 0;
				parentLayerPosition--) {
				ClothingBody parentLayer = layers[parentLayerPosition];
				ClothingTransition parentTransition = parentLayer.Transition;
				if (parentTransition == null) {
					continue;
				}

				ClothingContour clothingContour = layer.Contour;
				LookContact lookContactLeft = FindContact(parentTransition.TransitionPointLeft, 1,
					clothingContour);
				if (lookContactLeft != null) {
					lookContactLeft.LeftSide = true;
					lookContactLeft.BottomBody = layer;
					lookContactLeft.TopBody = parentLayer;
					yield return lookContactLeft;
				}

				LookContact lookContactRight = FindContact(parentTransition.TransitionPointRight,
					-1, clothingContour);
				if (lookContactRight != null) {
					lookContactRight.LeftSide = false;
					lookContactRight.BottomBody = layer;
					lookContactRight.TopBody = parentLayer;
					yield return lookContactRight;
				}
			}
		}

		#endregion
	}
}
