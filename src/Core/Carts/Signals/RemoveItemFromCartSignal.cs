using Belterex.Catalog.Core.Carts.Models;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Carts.Signals {
    /// <summary>
    /// Signal to remove an item from the cart.
    /// </summary>
    public class RemoveItemFromCartSignal : Signal<CartItem> { }
}
