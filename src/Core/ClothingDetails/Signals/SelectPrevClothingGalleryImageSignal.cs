/*
 * Parameterless StrangeIoC signal; listeners receive no clothing or image argument.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.ClothingDetails.Signals
{
    public class SelectPrevClothingGalleryImageSignal : strange.extensions.signal.impl.Signal
    {
    }
}
