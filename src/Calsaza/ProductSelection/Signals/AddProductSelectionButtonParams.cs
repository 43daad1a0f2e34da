using Belterex.Catalog.Calsaza.ProductSelection.Views;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	/// <summary>
	/// Payload for inserting one product button into the selection.
	/// </summary>
	public class AddProductSelectionButtonParams {

		/// <summary>
		///  Specifies whether the product context should be added first or last.
		/// </summary>
		public bool AddFirst;

		public ProductSelectionButtonContext Product;

		/// <summary>
		///  Optionally, explicitly provide the product type.
		/// </summary>
		public string ProductType;
	}
}
