/*
 * Closes the intro once the user leaves it. Selecting a category or showing the bookmark selection
 * both lead to UnloadIntro. UnloadIntro asks for IntroModule to be unloaded and removes this
 * bridge from its module context. Deinit unsubscribes both listeners.
 */
using Slash.Unity.StrangeIoC.Configs;
using Slash.Unity.StrangeIoC.Modules;
using Slash.Unity.StrangeIoC.Modules.Signals;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Calsaza.Bookmarks.Signals;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using Belterex.Catalog.Calsaza.IntroVideo.Configs;
using Belterex.Catalog.Calsaza.ProductSelection.Signals;
using Belterex.Catalog.Calsaza.ProductSelection.Views;

namespace Belterex.Catalog.Calsaza.Designer.Bridges
{
    public class DesignerIntroBridge : StrangeBridge
    {
        #region Injected

        [Inject]
        public CategorySelectedSignal CategorySelectedSignal { get; set; }

        [Inject]
        public ModuleContext Context { get; set; }

        [Inject]
        public ShowBookmarkSelectionSignal ShowBookmarkSelectionSignal { get; set; }

        [Inject]
        public UnloadModuleSignal UnloadModuleSignal { get; set; }

        #endregion

        #region StrangeBridge

        protected override void Deinit()
        {
            // The base teardown runs before this bridge's own listeners are removed.
            base.Deinit();

            this.CategorySelectedSignal.RemoveListener(this.OnCategorySelected);
            this.ShowBookmarkSelectionSignal.RemoveListener(this.OnShowBookmarkSelection);
        }

        protected override void Init()
        {
            this.CategorySelectedSignal.AddListener(this.OnCategorySelected);
            this.ShowBookmarkSelectionSignal.AddListener(this.OnShowBookmarkSelection);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The chosen category is not used here. The selection only marks the moment to leave the
        /// intro.
        /// </summary>
        private void OnCategorySelected(ClothingCategoryContext selectedCategory)
        {
            this.UnloadIntro();
        }

        private void OnShowBookmarkSelection()
        {
            this.UnloadIntro();
        }

        private void UnloadIntro()
        {
            // Both exits share this path. The module unload is dispatched first, then this bridge
            // type is removed from the context, so it will not react to later selections.
            this.UnloadModuleSignal.Dispatch(typeof(IntroModule));
            this.Context.RemoveBridge(typeof(DesignerIntroBridge));
        }

        #endregion
    }
}
