/*
 * Keeps the cart button's count in step with the injected cart and forwards its open command as
 * OpenShoppingCartSignal. Listening to the cart signals starts when a context is registered and
 * stops when it is unregistered.
 */
namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
    using Slash.Unity.DataBind.StrangeIoC;
    using Belterex.Catalog.Core.Carts.Models;
    using Belterex.Catalog.Core.Carts.Signals;
    using Belterex.Catalog.Calsaza.ShoppingCart.Signals;

    public class ShoppingCartButtonMediator : DataContextMediator<ShoppingCartButtonView, ShoppingCartButtonContext>
    {
        [Inject]
        public Cart Cart { get; set; }

        [Inject]
        public CartItemAddedSignal CartItemAddedSignal { get; set; }

        [Inject]
        public CartItemRemovedSignal CartItemRemovedSignal { get; set; }

        [Inject]
        public OpenShoppingCartSignal OpenShoppingCartSignal { get; set; }

        protected override void RegisterContext(ShoppingCartButtonContext context)
        {
            context.OpenShoppingCart += this.OnOpenShoppingCart;

            this.CartItemAddedSignal.AddListener(this.OnCartItemAdded);
            this.CartItemRemovedSignal.AddListener(this.OnCartItemRemoved);
            // Counting once at registration makes the button correct before any add or remove
            // signal arrives.
            this.UpdateItemCount();
        }

        protected override void UnregisterContext(ShoppingCartButtonContext context)
        {
            context.OpenShoppingCart -= this.OnOpenShoppingCart;

            this.CartItemAddedSignal.RemoveListener(this.OnCartItemAdded);
            this.CartItemRemovedSignal.RemoveListener(this.OnCartItemRemoved);
        }

        private void OnCartItemAdded(CartItem item)
        {
            this.UpdateItemCount();
        }

        private void OnCartItemRemoved(CartItem item)
        {
            this.UpdateItemCount();
        }

        private void OnOpenShoppingCart()
        {
            this.OpenShoppingCartSignal.Dispatch();
        }

        /// <summary>
        /// Counts the entries in Cart.Items, not their quantities. Each add or remove signal
        /// recounts from the cart rather than adjusting the old value, so the item passed with the
        /// signal is not used.
        /// </summary>
        private void UpdateItemCount()
        {
            this.Context.ItemCount = this.Cart.Items.Count;
        }
    }
}
