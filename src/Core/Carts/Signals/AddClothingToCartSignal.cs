/*
 * Signal carrying a ClothingContext. CartModule maps it to AddClothingToCartCommand.
 */
using Belterex.Catalog.Core.Clothings.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Carts.Signals {
    public class AddClothingToCartSignal : Signal<ClothingContext> { }
}
