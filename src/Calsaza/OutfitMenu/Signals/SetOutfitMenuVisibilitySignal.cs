/*
 * Requests an outfit menu visibility; OutfitMenuConfig maps it to SetOutfitMenuVisibilityCommand.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.OutfitMenu.Signals {

	public class SetOutfitMenuVisibilitySignal : Signal<bool> {

	}
}
