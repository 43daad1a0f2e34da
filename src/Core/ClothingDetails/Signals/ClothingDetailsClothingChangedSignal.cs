/*
 * Dispatched by ShowClothingDetailsCommand with the newly shown clothing.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.ClothingDetails.Signals
{
    public class ClothingDetailsClothingChangedSignal : strange.extensions.signal.impl.Signal<ClothingContext>
    {
    }
}
