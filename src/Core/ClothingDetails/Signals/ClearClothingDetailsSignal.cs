/*
 * Parameterless StrangeIoC signal; dispatching it notifies its listeners with no payload.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.ClothingDetails.Signals
{
    public class ClearClothingDetailsSignal : strange.extensions.signal.impl.Signal
    {
    }
}
