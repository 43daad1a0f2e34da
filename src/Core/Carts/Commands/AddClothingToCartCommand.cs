/*
 * Appends the injected clothing to the cart as a new item that holds its identifier, then
 * announces that item through CartItemAddedSignal.
 */
using UnityEngine;
using Belterex.Catalog.Core.Carts.Models;
using Belterex.Catalog.Core.Carts.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Carts.Commands {
    public class AddClothingToCartCommand : Command {
        [Inject]
        public Cart Cart { get; set; }

        [Inject]
        public CartItemAddedSignal CartItemAddedSignal { get; set; }

        [Inject]
        public ClothingContext Clothing { get; set; }

        public override void Execute() {
            var item = new CartItem {
                Identifier = Clothing.Identifier
            };
            // Nothing checks for an existing entry, so adding the same clothing twice leaves two
            // items.
            Cart.Items.Add(item);
            Debug.LogFormat("Added clothing '{0}' to cart", Clothing.Identifier);
            CartItemAddedSignal.Dispatch(item);
        }
    }
}
