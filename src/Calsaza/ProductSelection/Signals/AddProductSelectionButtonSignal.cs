/*
 * Carries one product button to add, along with its placement and optional type.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	public class AddProductSelectionButtonSignal : Signal<AddProductSelectionButtonParams> {

	}
}
