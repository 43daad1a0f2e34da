/*
 * Carries a requested product selection visibility as a bool.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	public class SetProductSelectionVisibilitySignal : Signal<bool> {

	}
}
