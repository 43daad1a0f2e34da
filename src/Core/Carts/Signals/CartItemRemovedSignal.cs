using Belterex.Catalog.Core.Carts.Models;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Carts.Signals {
    /// <summary>
    /// Dispatched when an item has been removed from the cart.
    /// </summary>
    public class CartItemRemovedSignal : Signal<CartItem> { }
}
