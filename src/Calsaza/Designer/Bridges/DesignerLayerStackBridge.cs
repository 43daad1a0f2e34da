/*
 * Keeps the layer stack visible exactly when the category selection is hidden, by inverting each
 * visibility change it hears.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.LayerStack.Signals;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;

namespace Belterex.Catalog.Calsaza.Designer.Bridges
{
    public class DesignerLayerStackBridge : StrangeBridge
    {
        #region Injected

        [Inject]
        public CategorySelectionVisibilityChangedSignal CategorySelectionVisibilityChangedSignal { get; set; }

        [Inject]
        public SetLayerStackVisibilitySignal SetLayerStackVisibilitySignal { get; set; }

        #endregion

        #region StrangeBridge

        protected override void Deinit()
        {
            base.Deinit();

            this.CategorySelectionVisibilityChangedSignal.RemoveListener(this.OnCategorySelectionVisibilityChanged);
        }

        protected override void Init()
        {
            // The base setup runs before the listener is added; Deinit mirrors this by calling
            // base before removing it.
            base.Init();

            this.CategorySelectionVisibilityChangedSignal.AddListener(this.OnCategorySelectionVisibilityChanged);
        }

        #endregion

        #region Methods

        private void OnCategorySelectionVisibilityChanged(bool isCategorySelectionVisible)
        {
            // The flag is inverted. For example, a category selection that becomes visible (true)
            // sends false, which hides the layer stack.
            this.SetLayerStackVisibilitySignal.Dispatch(!isCategorySelectionVisible);
        }

        #endregion
    }
}
