/*
 * Carries the outfit menu's new visibility after the model has changed.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.OutfitMenu.Signals {

	public class OutfitMenuVisibilityChangedSignal : Signal<bool> {

	}
}
