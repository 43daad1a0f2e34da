/*
 * A parameterless signal; the preview mediator clears its shown clothing when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.ClothingPreview.Signals
{
	public class ClearPreviewClothingSignal : Signal
	{
	}
}
