/*
 * Carries the visibility flag that LookPriceTagsMediator copies into IsVisible.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.LookPriceTags.Signals
{
	public class SetPriceTagsVisibilitySignal : Signal<bool> { }
}
