/*
 * StrangeIoC signal whose payload is a gallery image context to select.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.ClothingDetails.Signals
{
    public class SelectClothingGalleryImageSignal : strange.extensions.signal.impl.Signal<ClothingGalleryImageContext>
    {
    }
}
