/*
 * Signal carrying a LookContext. CartModule maps it to AddLookToCartCommand.
 */
using Belterex.Catalog.Core.Looks;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Carts.Signals {
    public class AddLookToCartSignal : Signal<LookContext> { }
}
