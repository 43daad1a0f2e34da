/*
 * Keeps a reference to the product list's scroll area and resets it to a configured normalized
 * vertical position. The mediator calls the reset after a new list is shown, and the context menu
 * entry runs it from the Inspector.
 */
namespace Belterex.Catalog.Calsaza.ProductSelection.Views
{
    using Slash.Unity.DataBind.StrangeIoC;
    using UnityEngine;
    using UnityEngine.UI;

    public class ProductSelectionView : DataContextView<ProductSelectionContext>
    {
        public float ProductScrollerInitialPosition;

        public ScrollRect ProductScrollRect;

        [ContextMenu("Reset product scroller")]
        public void ResetProductScroller()
        {
            if (this.ProductScrollRect != null)
            {
                this.ProductScrollRect.verticalNormalizedPosition = this.ProductScrollerInitialPosition;
            }
        }
    }
}
