/*
 * Parameterless StrangeIoC signal; listeners receive no clothing or image argument.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.ClothingDetails.Signals
{
    public class SelectNextClothingGalleryImageSignal : strange.extensions.signal.impl.Signal
    {
    }
}
