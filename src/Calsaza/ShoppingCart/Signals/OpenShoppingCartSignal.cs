/*
 * Argument-free signal that ShoppingCartButtonMediator dispatches when the cart button's open
 * command runs.
 */
namespace Belterex.Catalog.Calsaza.ShoppingCart.Signals
{
    using strange.extensions.signal.impl;

    public class OpenShoppingCartSignal : Signal
    {
    }
}
