/*
 * Splits the injected look into its clothings and dispatches one AddClothingToCartSignal per
 * clothing, in the look's order, so listeners receive one clothing at a time.
 */
using UnityEngine;
using Belterex.Catalog.Core.Carts.Models;
using Belterex.Catalog.Core.Carts.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Carts.Commands {
    public class AddLookToCartCommand : Command {
        [Inject]
        public AddClothingToCartSignal AddClothingToCartSignal { get; set; }

        [Inject]
        public Cart Cart { get; set; }

        [Inject]
        public LookContext Look { get; set; }


        public override void Execute() {
            foreach(var clothing in Look.Clothings) {
                AddClothingToCartSignal.Dispatch(clothing);
            }
        }
    }
}
