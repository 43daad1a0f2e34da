/*
 * Signal that carries the tuck availability after it has changed.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Tuck.Events
{
    public class TuckAvailabilityChangedSignal : Signal<bool>
    {
    }
}
