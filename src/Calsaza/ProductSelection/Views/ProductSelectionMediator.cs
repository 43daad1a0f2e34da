/*
 * Drives the product selection view from signals and sends the user's choices back out as signals.
 * A show request builds a fresh ProductSelectionContext for a product type and records which type
 * is current. The add, remove and visibility signals then edit that context, and a close drops it,
 * after which those signals do nothing. Events raised by the context come back through the
 * handlers attached in RegisterContext. Reloads and selections are re-dispatched as signals, while
 * next and previous step through the buttons relative to the last selected product.
 */
namespace Belterex.Catalog.Calsaza.ProductSelection.Views
{
    using System.Collections;
    using System.Linq;
    using Slash.Collections.Extensions;
    using Slash.Unity.DataBind.StrangeIoC;
    using UnityEngine;
    using Belterex.Catalog.Calsaza.ProductSelection.Signals;

    public class ProductSelectionMediator : DataContextMediator<ProductSelectionView, ProductSelectionContext>
    {
        /// <summary>
        /// Product type of the list on screen; it is kept after a close and consulted by show and
        /// add requests.
        /// </summary>
        private string currentProductType;

        /// <summary>
        /// Last product passed to OnSelectProduct; next and previous look for it among the buttons
        /// by reference equality.
        /// </summary>
        private object selectedProduct;

        [Inject]
        public AddProductSelectionButtonSignal AddProductSelectionButtonSignal { get; set; }

        [Inject]
        public CloseProductSelectionSignal CloseProductSelectionSignal { get; set; }

        [Inject]
        public ProductSelectedSignal ProductSelectedSignal { get; set; }

        [Inject]
        public ProductSelectionProductTypeChangedSignal ProductSelectionProductTypeChangedSignal { get; set; }

        [Inject]
        public ReloadProductSignal ReloadProductSignal { get; set; }

        [Inject]
        public RemoveProductSelectionButtonSignal RemoveProductSelectionButtonSignal { get; set; }

        [Inject]
        public SetProductSelectionVisibilitySignal SetProductSelectionVisibilitySignal { get; set; }

        [Inject]
        public ShowProductSelectionSignal ShowProductSelectionSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            this.ShowProductSelectionSignal.AddListener(this.OnShowProductSelection);
            this.RemoveProductSelectionButtonSignal.AddListener(this.OnRemoveProductSelectionButton);
            this.AddProductSelectionButtonSignal.AddListener(this.OnAddProductSelectionButton);
            this.CloseProductSelectionSignal.AddListener(this.OnCloseClothingSelection);
            this.SetProductSelectionVisibilitySignal.AddListener(this.OnSetClothingSelectionVisibility);
        }

        public override void OnRemove()
        {
            base.OnRemove();

            this.ShowProductSelectionSignal.RemoveListener(this.OnShowProductSelection);
            this.RemoveProductSelectionButtonSignal.RemoveListener(this.OnRemoveProductSelectionButton);
            this.AddProductSelectionButtonSignal.RemoveListener(this.OnAddProductSelectionButton);
            this.CloseProductSelectionSignal.RemoveListener(this.OnCloseClothingSelection);
            this.SetProductSelectionVisibilitySignal.RemoveListener(this.OnSetClothingSelectionVisibility);
        }

        protected override void RegisterContext(ProductSelectionContext context)
        {
            base.RegisterContext(context);

            // UnregisterContext removes these same four handlers; keep both lists in step so a
            // replaced context does not keep raising events into this mediator.
            context.ReloadProduct += this.OnReloadProduct;
            context.SelectProduct += this.OnSelectProduct;
            context.SelectNextClothing += this.OnSelectNextProduct;
            context.SelectPrevClothing += this.OnSelectPrevClothing;
        }

        protected override void UnregisterContext(ProductSelectionContext context)
        {
            base.UnregisterContext(context);

            context.ReloadProduct -= this.OnReloadProduct;
            context.SelectProduct -= this.OnSelectProduct;
            context.SelectNextClothing -= this.OnSelectNextProduct;
            context.SelectPrevClothing -= this.OnSelectPrevClothing;
        }

        private void OnAddProductSelectionButton(AddProductSelectionButtonParams data)
        {
            // Buttons for a product type other than the one shown are ignored, so late results
            // from an earlier type do not leak into the list; a button without a type goes to the
            // shown list, and none is added while the selection is closed.
            if (this.Context != null && (data.ProductType == null || data.ProductType == this.currentProductType))
            {
                if (data.AddFirst)
                {
                    this.Context.Buttons.Insert(0, data.Product);
                }
                else
                {
                    this.Context.Buttons.Add(data.Product);
                }
            }
        }

        /// <summary>
        /// Dropping the context leaves currentProductType unchanged, so a later show of the same
        /// type is accepted even without ReplaceProductType.
        /// </summary>
        private void OnCloseClothingSelection()
        {
            this.Context = null;
        }

        private void OnReloadProduct(ProductSelectionButtonContext productSelectionButton)
        {
            this.ReloadProductSignal.Dispatch(productSelectionButton, productSelectionButton.Product);
        }

        /// <summary>
        /// The matches are copied to a list before anything is removed, so removing does not change
        /// Buttons while Where is still enumerating it. A null predicate or a closed selection
        /// removes nothing.
        /// </summary>
        private void OnRemoveProductSelectionButton(System.Func<ProductSelectionButtonContext, bool> predicate)
        {
            if (predicate == null || this.Context == null)
            {
                return;
            }

            var buttonsToRemove = this.Context.Buttons.Where(predicate).ToList();
            foreach (var buttonToRemove in buttonsToRemove)
            {
                this.Context.Buttons.Remove(buttonToRemove);
            }
        }

        /// <summary>
        /// Wraps around the list. With 3 buttons and the selected product at index 2, the next
        /// index is (2 + 1) % 3 = 0. If the selected product is not among the buttons, counting
        /// starts from index 0, so the next index is 1.
        /// </summary>
        private void OnSelectNextProduct()
        {
            // The empty check also keeps the modulo below from dividing by zero.
            var productCount = this.Context.Buttons.Count;
            if (productCount == 0)
            {
                return;
            }

            var index = this.Context.Buttons.FindIndex(button => button.Product == this.selectedProduct);
            if (index < 0)
            {
                index = 0;
            }

            index = (index + 1) % productCount;
            this.OnSelectProduct(this.Context.Buttons[index].Product);
        }

        /// <summary>
        /// Adding productCount before the modulo keeps the index non-negative. With 3 buttons and
        /// the selection at index 0, (0 - 1 + 3) % 3 = 2, the last button. An unknown selection
        /// also counts from index 0 and so lands on the last button.
        /// </summary>
        private void OnSelectPrevClothing()
        {
            var productCount = this.Context.Buttons.Count;
            if (productCount == 0)
            {
                return;
            }

            var index = this.Context.Buttons.FindIndex(button => button.Product == this.selectedProduct);
            if (index < 0)
            {
                index = 0;
            }

            index = (index - 1 + productCount) % productCount;
            this.OnSelectProduct(this.Context.Buttons[index].Product);
        }

        /// <summary>
        /// The choice is recorded before dispatching, so next and previous step from it even when
        /// it came from a button tap.
        /// </summary>
        private void OnSelectProduct(object product)
        {
            this.selectedProduct = product;
            this.ProductSelectedSignal.Dispatch(product);
        }

        private void OnSetClothingSelectionVisibility(bool showClothingSelection)
        {
            // Ignored while the selection is closed; the next show then starts visible, because
            // there is no context to copy visibility from.
            if (this.Context != null)
            {
                this.Context.IsVisible = showClothingSelection;
            }
        }

        /// <summary>
        /// Without ReplaceProductType, a request for a type other than the current one is dropped,
        /// so it can only refresh the list already shown. With ReplaceProductType set, a request of
        /// any type replaces the list.
        /// </summary>
        private void OnShowProductSelection(ShowProductSelectionParams data)
        {
            if (!data.ReplaceProductType && this.currentProductType != data.ProductType)
            {
                return;
            }

            // A new context keeps the old one's visibility, so a list hidden by the visibility
            // signal stays hidden when it is refreshed. With no previous context, it starts
            // visible.
            var isVisible = this.Context == null || this.Context.IsVisible;
            var context = new ProductSelectionContext { IsVisible = isVisible };
            foreach (var button in data.Products)
            {
                context.Buttons.Add(button);
            }

            // The context is replaced before any type change is announced, so listeners of that
            // signal find the new list already in place.
            this.Context = context;
            if (this.currentProductType != data.ProductType)
            {
                this.currentProductType = data.ProductType;
                this.ProductSelectionProductTypeChangedSignal.Dispatch(this.currentProductType);
            }

            // WaitForEndOfFrame holds the scroller reset until the end of the current frame
            // instead of running it during this call.
            this.StartCoroutine(this.ResetProductScrollerEndOfFrame());
        }

        private IEnumerator ResetProductScrollerEndOfFrame()
        {
            yield return new WaitForEndOfFrame();
            this.View.ResetProductScroller();
        }
    }
}
