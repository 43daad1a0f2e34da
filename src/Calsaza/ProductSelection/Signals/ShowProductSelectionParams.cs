/*
 * Parameters for showing product selection: the button contexts, a product type name, and a flag
 * that defaults to true.
 */
using System.Collections.Generic;
using Belterex.Catalog.Calsaza.ProductSelection.Views;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	public class ShowProductSelectionParams {
		#region Fields

		public IEnumerable<ProductSelectionButtonContext> Products;

		public string ProductType;

		public bool ReplaceProductType = true;
		#endregion
	}
}
