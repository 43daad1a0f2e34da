/*
 * Records a newly selected category in the shared model and announces it, and does nothing when
 * that category is already selected.
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Calsaza.CategorySelection.Models;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;

namespace Belterex.Catalog.Calsaza.CategorySelection.Commands
{
    public class SelectCategoryCommand : Command
    {
        [Inject]
        public CategorySelectedSignal CategorySelectedSignal { get; set; }

        [Inject]
        public CategorySelectionModel CategorySelectionModel { get; set; }

        [Inject]
        public ClothingCategoryContext SelectCategory { get; set; }

        public override void Execute()
        {
            // Selecting the category that is already selected neither updates the model nor
            // dispatches.
            if (this.CategorySelectionModel.SelectedCategory == this.SelectCategory)
            {
                return;
            }

            // The model is updated before the dispatch, so listeners that read it see the new
            // category.
            this.CategorySelectionModel.SelectedCategory = this.SelectCategory;
            this.CategorySelectedSignal.Dispatch(this.SelectCategory);
        }
    }
}
