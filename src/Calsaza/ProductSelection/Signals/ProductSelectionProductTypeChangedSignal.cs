/*
 * Carries the new product type name as a string.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	public class ProductSelectionProductTypeChangedSignal : Signal<string> {

	}
}
