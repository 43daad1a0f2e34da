/*
 * StrangeIoC signal that passes one bool value to its listeners.
 */
namespace Belterex.Catalog.Calsaza.Sharing.Signals
{
    using strange.extensions.signal.impl;

    public class SetShareButtonVisibilitySignal : Signal<bool>
    {
    }
}
