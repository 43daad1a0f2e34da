/*
 * A parameterless StrangeIoC signal; dispatching it carries no data.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.ClothingDatabase.Commands
{
    public class CacheAllClothingsSignal : Signal
    {
    }
}
