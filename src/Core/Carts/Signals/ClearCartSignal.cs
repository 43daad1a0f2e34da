using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Carts.Signals {
    /// <summary>
    /// Signal to clear the cart.
    /// </summary>
    public class ClearCartSignal : Signal { }
}
