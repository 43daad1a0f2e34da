/*
 * Signal that carries the tuck-enabled state after a toggle.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Tuck.Events
{
    public class TuckStateChangedSignal : Signal<bool>
    {
    }
}
