/*
 * Empties the cart and announces each removed item. An already empty cart produces no signals.
 */
using System.Collections.Generic;
using UnityEngine;
using Belterex.Catalog.Core.Carts.Models;
using Belterex.Catalog.Core.Carts.Signals;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Carts.Commands {
    public class ClearCartCommand : Command {
        [Inject]
        public Cart Cart { get; set; }

        [Inject]
        public CartItemRemovedSignal CartItemRemovedSignal { get; set; }

        public override void Execute() {
            if(Cart.Items.Count == 0) {
                return;
            }
            // The items are copied before clearing so they can still be dispatched afterwards, and
            // listeners run with the cart already empty.
            var removedItems = new List<CartItem>(Cart.Items);
            Cart.Items.Clear();
            foreach(var removedItem in removedItems) {
                CartItemRemovedSignal.Dispatch(removedItem);
            }
        }
    }
}
