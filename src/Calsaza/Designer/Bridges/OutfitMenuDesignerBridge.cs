/*
 * Hides the designer's other controls while the outfit menu is open and shows them again when it
 * closes. Init and Deinit add and remove the single listener. Each visibility change is fanned
 * out, inverted, to six controls: product selection, layer stack, bookmark toggle, price tags,
 * look actions and share button.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.Bookmarks.Signals;
using Belterex.Catalog.Calsaza.LayerStack.Signals;
using Belterex.Catalog.Calsaza.Designer.Signals;
using Belterex.Catalog.Calsaza.LookPriceTags.Signals;
using Belterex.Catalog.Calsaza.OutfitMenu.Signals;
using Belterex.Catalog.Calsaza.ProductSelection.Signals;
using Belterex.Catalog.Calsaza.Sharing.Signals;

namespace Belterex.Catalog.Calsaza.Designer.Bridges
{
    public class OutfitMenuDesignerBridge : StrangeBridge
    {
        #region Injected

        [Inject]
        public OutfitMenuVisibilityChangedSignal OutfitMenuVisibilityChangedSignal { get; set; }

        [Inject]
        public SetBookmarkToggleButtonVisibilitySignal SetBookmarkToggleButtonVisibilitySignal { get; set; }

        [Inject]
        public SetLayerStackVisibilitySignal SetLayerStackVisibilitySignal { get; set; }

        [Inject]
        public SetLookActionsVisibilitySignal SetLookActionsVisibilitySignal { get; set; }

        [Inject]
        public SetPriceTagsVisibilitySignal SetPriceTagsVisibilitySignal { get; set; }

        [Inject]
        public SetProductSelectionVisibilitySignal SetProductSelectionVisibilitySignal { get; set; }

        [Inject]
        public SetShareButtonVisibilitySignal SetShareButtonVisibilitySignal { get; set; }

        #endregion

        #region StrangeBridge

        protected override void Deinit()
        {
            this.OutfitMenuVisibilityChangedSignal.RemoveListener(this.OnOutfitMenuVisibilityChanged);
        }

        protected override void Init()
        {
            this.OutfitMenuVisibilityChangedSignal.AddListener(this.OnOutfitMenuVisibilityChanged);
        }

        #endregion

        #region Methods

        private void OnOutfitMenuVisibilityChanged(bool isOutfitMenuVisible)
        {
            // Each control receives the opposite of the menu state. For example, an opened menu
            // (true) sends false to all six signals below. SetLayerStackVisibilitySignal is also
            // dispatched by DesignerLayerStackBridge from category selection, so both bridges
            // drive the same signal.
            this.SetProductSelectionVisibilitySignal.Dispatch(!isOutfitMenuVisible);
            this.SetLayerStackVisibilitySignal.Dispatch(!isOutfitMenuVisible);
            this.SetBookmarkToggleButtonVisibilitySignal.Dispatch(!isOutfitMenuVisible);
            this.SetPriceTagsVisibilitySignal.Dispatch(!isOutfitMenuVisible);
            this.SetLookActionsVisibilitySignal.Dispatch(!isOutfitMenuVisible);
            this.SetShareButtonVisibilitySignal.Dispatch(!isOutfitMenuVisible);
        }

        #endregion
    }
}
