using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Tuck.Commands
{
    /// <summary>
    /// Dispatched to toggle the tuck status of the currently active look.
    /// </summary>
    public class ToggleTuckSignal : Signal
    {
    }
}
