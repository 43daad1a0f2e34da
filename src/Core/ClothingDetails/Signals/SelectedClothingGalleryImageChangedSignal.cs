/*
 * Carries the selected gallery image, possibly null, as dispatched by ShowClothingDetailsCommand.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.ClothingDetails.Signals
{
    public class SelectedClothingGalleryImageChangedSignal : strange.extensions.signal.impl.Signal<ClothingGalleryImageContext>
    {
    }
}
