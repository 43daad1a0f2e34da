/*
 * Decides which garment the preview shows while a look is being designed. Category selection,
 * clothing being added or removed, and a change of the editing look all lead to
 * UpdateClothingPreview. If the edited look is missing or holds no clothing, the first catalog
 * clothing in the selected category is sent with SetPreviewClothingSignal. In every other case,
 * including no matching clothing, ClearPreviewClothingSignal is sent instead. Init subscribes
 * first, then seeds the category from CategorySelectionModel and computes the preview at once, so
 * it is correct before any signal arrives.
 */
using System.Linq;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.Clothings.Models;
using Belterex.Catalog.Calsaza.CategorySelection.Models;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using Belterex.Catalog.Calsaza.ClothingPreview.Signals;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Clothings.Services;

namespace Belterex.Catalog.Calsaza.Designer.Bridges
{
    public class DesignerClothingPreviewBridge : StrangeBridge
    {
        #region Injected

        [Inject]
        public CategorySelectedSignal CategorySelectedSignal { get; set; }

        [Inject]
        public CategorySelectionModel CategorySelectionModel { get; set; }

        [Inject]
        public ClearPreviewClothingSignal ClearPreviewClothingSignal { get; set; }

        [Inject]
        public ClothingAddedSignal ClothingAddedSignal { get; set; }

        [Inject]
        public ClothingContextService ClothingContextService { get; set; }

        [Inject]
        public ClothingRemovedSignal ClothingRemovedSignal { get; set; }

        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

        [Inject]
        public SetPreviewClothingSignal SetPreviewClothingSignal { get; set; }

        #endregion

        #region Private

        /// <summary>
        /// Last category taken from the model or from CategorySelectedSignal. While it is null,
        /// UpdateClothingPreview finds no candidate and clears the preview.
        /// </summary>
        private ClothingCategoryContext selectedCategory;

        #endregion

        #region StrangeBridge

        protected override void Deinit()
        {
            this.CategorySelectedSignal.RemoveListener(this.OnCategorySelected);
            this.ClothingRemovedSignal.RemoveListener(this.OnClothingRemoved);
            this.ClothingAddedSignal.RemoveListener(this.OnClothingAdded);
            this.EditingLookChangedSignal.RemoveListener(this.OnEditingLookChanged);
        }

        protected override void Init()
        {
            this.CategorySelectedSignal.AddListener(this.OnCategorySelected);
            this.ClothingRemovedSignal.AddListener(this.OnClothingRemoved);
            this.ClothingAddedSignal.AddListener(this.OnClothingAdded);
            this.EditingLookChangedSignal.AddListener(this.OnEditingLookChanged);

            // Without this seed the first update would see a null category and clear the preview,
            // even though a category is already selected.
            this.selectedCategory = this.CategorySelectionModel.SelectedCategory;
            this.UpdateClothingPreview();
        }

        #endregion

        #region Methods

        private void OnCategorySelected(ClothingCategoryContext clothingCategory)
        {
            this.selectedCategory = clothingCategory;
            this.UpdateClothingPreview();
        }

        /// <summary>
        /// The look and clothing arguments are ignored. Only the edited look's clothing count
        /// affects the result, and that is read again from ClothingSelectionService.
        /// </summary>
        private void OnClothingAdded(Core.Looks.LookContext look, Core.Clothings.Contexts.ClothingContext clothing)
        {
            this.UpdateClothingPreview();
        }

        private void OnClothingRemoved(Core.Looks.LookContext look, Core.Clothings.Contexts.ClothingContext clothing)
        {
            this.UpdateClothingPreview();
        }

        private void OnEditingLookChanged(Core.Looks.LookContext look)
        {
            this.UpdateClothingPreview();
        }

        private void UpdateClothingPreview()
        {
            Core.Clothings.Contexts.ClothingContext previewClothing = null;
            // A look with any clothing suppresses the preview. For example, a look holding two
            // garments leaves previewClothing null, so the preview is cleared whatever category is
            // selected.
            if (ClothingSelectionService.Look == null || ClothingSelectionService.Look.Clothings.Count == 0)
            {
                if (this.selectedCategory != null)
                {
                    // FirstOrDefault returns the first match in the order of
                    // ClothingContextService.Contexts. It returns null if no clothing has this
                    // category, which falls through to clearing the preview.
                    previewClothing =
                        ClothingContextService.Contexts.FirstOrDefault(
                            clothing => clothing.Category == this.selectedCategory);
                }
            }

            // Exactly one of the two signals is sent on each update, so the preview never keeps a
            // stale garment.
            if (previewClothing != null)
            {
                this.SetPreviewClothingSignal.Dispatch(previewClothing);
            }
            else
            {
                this.ClearPreviewClothingSignal.Dispatch();
            }
        }

        #endregion
    }
}
