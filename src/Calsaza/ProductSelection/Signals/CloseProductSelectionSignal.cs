/*
 * A parameterless signal, bound only within the product selection context.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.ProductSelection.Signals {

	public class CloseProductSelectionSignal : Signal {

	}
}
