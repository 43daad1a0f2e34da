/*
 * Holds the item count shown on the cart button and turns the button's open command into the
 * OpenShoppingCart event. ShoppingCartButtonMediator keeps ItemCount in step with the cart and
 * forwards the event as a signal. With no subscriber, DoOpenShoppingCart does nothing.
 */
namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
    using System;
    using Slash.Unity.DataBind.Core.Data;
    using Context = Slash.Unity.DataBind.Core.Data.Context;

    public class ShoppingCartButtonContext : Context
    {
        private readonly Property<int> itemCountProperty = new Property<int>();

        public event Action OpenShoppingCart;

        public int ItemCount
        {
            get
            {
                return this.itemCountProperty.Value;
            }

            set
            {
                this.itemCountProperty.Value = value;
            }
        }

        public void DoOpenShoppingCart()
        {
            this.OnOpenShoppingCart();
        }

        private void OnOpenShoppingCart()
        {
            var handler = this.OpenShoppingCart;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
