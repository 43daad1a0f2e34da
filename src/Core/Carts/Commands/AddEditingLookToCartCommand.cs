/*
 * Takes the look being edited from the selection service and forwards it through
 * AddLookToCartSignal. When there is no such look, it logs a warning instead.
 */
using UnityEngine;
using Belterex.Catalog.Core.Carts.Signals;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Carts.Commands {
    public class AddEditingLookToCartCommand : Command {
        [Inject]
        public AddLookToCartSignal AddLookToCartSignal { get; set; }

        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        public override void Execute() {
            var look = ClothingSelectionService.Look;
            // With no look, nothing is dispatched and the cart is unchanged.
            if(look == null) {
                Debug.LogWarning("No editing look, can't add to cart");
                return;
            }
            AddLookToCartSignal.Dispatch(look);
        }
    }
}
