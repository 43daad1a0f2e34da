/*
 * Carries a product button context together with an untyped object value.
 */
using Belterex.Catalog.Calsaza.ProductSelection.Views;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	public class ReloadProductSignal : Signal<ProductSelectionButtonContext, object> {
	
	}
}
