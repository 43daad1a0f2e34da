/*
 * A signal that carries a ShowProductSelectionParams instance.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	public class ShowProductSelectionSignal : Signal<ShowProductSelectionParams> {
	}
}
