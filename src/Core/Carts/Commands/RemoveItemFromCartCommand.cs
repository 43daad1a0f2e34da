/*
 * Removes the injected item from the cart and announces it only if it was actually in the cart.
 */
using Belterex.Catalog.Core.Carts.Models;
using Belterex.Catalog.Core.Carts.Signals;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Carts.Commands {
    public class RemoveItemFromCartCommand : Command {
        [Inject]
        public Cart Cart { get; set; }

        [Inject]
        public CartItem Item { get; set; }

        [Inject]
        public CartItemRemovedSignal CartItemRemovedSignal { get; set; }

        public override void Execute() {
            // List.Remove matches by Equals and removes only the first match. It returns false
            // when the item is absent, and then no signal is sent.
            if(Cart.Items.Remove(Item)) {
                CartItemRemovedSignal.Dispatch(Item);
            }
        }
    }
}
