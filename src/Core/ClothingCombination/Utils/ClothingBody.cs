/*
 * Carries one clothing layer's contour, transition, stretch data and constraints during
 * combination. A null Transition makes LookContactLogic.FindContacts skip the layer as a parent.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.ClothingCombination.Data;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Utils {

	public class ClothingBody {

		#region Constructors

		/// <summary>
		/// Constraints starts as an empty list and has a private setter, so it is never null.
		/// </summary>
		public ClothingBody() {
			Constraints = new List<StretchConstraint>();
		}

		#endregion

		#region Properties

		public List<StretchConstraint> Constraints {
			get; private set;
		}

		public ClothingContour Contour {
			get; set;
		}

		public string DebugName {
			get; set;
		}

		public ClothingStretch.Logic.ClothingStretch Stretch {
			get; set;
		}

		public int Stretchability {
			get; set;
		}

		public ClothingTransition Transition {
			get; set;
		}

		#endregion
	}
}
