/*
 * StrangeIoC signal carrying one ClothingContext payload to its listeners.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.ClothingDetails.Signals
{
    public class ShowClothingDetailsSignal : strange.extensions.signal.impl.Signal<ClothingContext>
    {
    }
}
