/*
 * Signal carrying a CartItem. CartModule binds it without any command.
 */
using Belterex.Catalog.Core.Carts.Models;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Carts.Signals {
    public class CartItemAddedSignal : Signal<CartItem> { }
}
