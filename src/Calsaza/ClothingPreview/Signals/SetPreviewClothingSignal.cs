/*
 * A signal carrying the clothing context that the preview mediator should display.
 */
using strange.extensions.signal.impl;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingPreview.Signals
{
	public class SetPreviewClothingSignal : Signal<ClothingContext>
	{
	}
}
