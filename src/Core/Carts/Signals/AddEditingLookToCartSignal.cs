/*
 * Parameterless signal. CartModule maps its dispatch to AddEditingLookToCartCommand.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Carts.Signals {
    public class AddEditingLookToCartSignal : Signal { }
}
