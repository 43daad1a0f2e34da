/*
 * Signal that carries the tuck availability to set on the model.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Tuck.Commands
{
    public class SetTuckAvailabilitySignal : Signal<bool>
    {
    }
}
