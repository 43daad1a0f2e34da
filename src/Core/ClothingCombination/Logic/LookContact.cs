/*
 * Holds one contact between two stacked clothing layers: the upper layer's integer transition
 * point, the point where it meets the lower layer's contour, the horizontal search direction and
 * which side it came from.
 */
using Slash.Math.Algebra.Vectors;
using Belterex.Catalog.Core.ClothingCombination.Data;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Logic {
	public class LookContact {

		#region Properties

		public ClothingBody BottomBody {
			get; set;
		}

		public StretchConstraint BottomConstraint {
			get; set;
		}

		public Vector2F BottomContourPoint {
			get; set;
		}

		public bool LeftSide {
			get; set;
		}

		public ClothingBody TopBody {
			get; set;
		}

		public StretchConstraint TopConstraint {
			get; set;
		}

		public Vector2I TopContourPoint {
			get; set;
		}

		public int TransitionDirectionX {
			get; set;
		}

		#endregion
	}
}
