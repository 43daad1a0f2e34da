/*
 * Data context view for the cart button; its bubbleToContext override only forwards to the base
 * class, so it behaves as the base does.
 */
namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
    using Slash.Unity.DataBind.StrangeIoC;
    using UnityEngine;

    public class ShoppingCartButtonView : DataContextView<ShoppingCartButtonContext>
    {
        protected override void bubbleToContext(MonoBehaviour view, bool toAdd, bool finalTry)
        {
            base.bubbleToContext(view, toAdd, finalTry);
        }
    }
}
