/*
 * A product button whose Product is a ClothingContext, passed unchanged to the base constructor.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ProductSelection.Views {

	public class ClothingSelectionButtonContext : ProductSelectionButtonContext {
		#region Constructors

		public ClothingSelectionButtonContext(ClothingContext clothing) : base(clothing) {
		}
		#endregion
	}
}
