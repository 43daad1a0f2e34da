/*
 * Carries a selected product as an untyped object.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	public class ProductSelectedSignal : Signal<object> {

	}
}
