/*
 * Connects the catalog menu view to application signals. View events become cancel and visibility
 * signals, and incoming visibility, filter and category signals update the menu's bound flags.
 * OnRegister creates a fresh context and gives it to the view. RegisterContext and
 * UnregisterContext attach and detach the same handlers in mirror order, so a handler added to one
 * must also be added to the other. Canceling, shuffling and choosing a leaf category all end by
 * dispatching a request to hide the menu.
 */
using System.Linq;
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using Belterex.Catalog.Calsaza.Filters.Signals;
using FiltersModel = Belterex.Catalog.Core.Filters.Models.FiltersModel;

namespace Belterex.Catalog.Calsaza.CategorySelection.Views
{
    public class CatalogMenuMediator : DataContextMediator<CatalogMenuView, CatalogMenuContext>
    {
        [Inject]
        public SetCategorySelectionVisibilitySignal SetCatalogMenuVisibility { get; set; }

        [Inject]
        public SetFilterMenuVisibilitySignal SetFilterMenuVisibilitySignal { get; set; }

        [Inject]
        public CategorySelectionVisibilityChangedSignal CatalogMenuVisibilityChangedSignal { get; set; }

        [Inject]
        public CategorySelectionCanceledSignal CategorySelectionCanceledSignal { get; set; }

        /// <summary>
        /// Read only in OnFiltersChanged, so AnyFiltersActive stays false until the first
        /// FiltersChangedSignal arrives.
        /// </summary>
        [Inject]
        public FiltersModel FiltersModel { get; set; }

        [Inject]
        public FilterMenuVisibilityChangedSignal FilterMenuVisibilityChangedSignal { get; set; }

        [Inject]
        public Core.Filters.Signals.FiltersChangedSignal FiltersChangedSignal { get; set; }

        [Inject]
        public SelectCategorySignal SelectCategorySignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            this.InitContext();
        }

        protected override void RegisterContext(CatalogMenuContext context)
        {
            context.Cancel += this.OnCancel;
            context.OpenFilterMenu += this.OnOpenFilterMenu;
            context.ShuffleButton.Shuffle += this.OnShuffle;
            this.CatalogMenuVisibilityChangedSignal.AddListener(this.OnCatalogMenuVisibilityChanged);
            this.FilterMenuVisibilityChangedSignal.AddListener(this.OnFilterMenuVisibilityChanged);
            this.FiltersChangedSignal.AddListener(this.OnFiltersChanged);
            this.SelectCategorySignal.AddListener(this.OnSelectCategory);
        }

        protected override void UnregisterContext(CatalogMenuContext context)
        {
            context.Cancel -= this.OnCancel;
            context.OpenFilterMenu -= this.OnOpenFilterMenu;
            context.ShuffleButton.Shuffle -= this.OnShuffle;
            this.CatalogMenuVisibilityChangedSignal.RemoveListener(this.OnCatalogMenuVisibilityChanged);
            this.FilterMenuVisibilityChangedSignal.RemoveListener(this.OnFilterMenuVisibilityChanged);
            this.FiltersChangedSignal.RemoveListener(this.OnFiltersChanged);
            this.SelectCategorySignal.RemoveListener(this.OnSelectCategory);
        }

        private void InitContext()
        {
            var context = new CatalogMenuContext();
            this.View.Context = context;
        }

        /// <summary>
        /// The cancel signal is dispatched before the hide request, so its listeners run before
        /// that request is sent.
        /// </summary>
        private void OnCancel()
        {
            this.CategorySelectionCanceledSignal.Dispatch();
            this.SetCatalogMenuVisibility.Dispatch(false);
        }

        private void OnCatalogMenuVisibilityChanged(bool isVisible)
        {
            this.Context.IsVisible = isVisible;

            // Hiding the catalog menu also hides the filter menu, so the filter menu never stays
            // open on its own. Showing the menu again does not reopen it.
            if (!isVisible)
            {
                this.SetFilterMenuVisibilitySignal.Dispatch(false);
            }
        }

        private void OnFilterMenuVisibilityChanged(bool isFilterMenuVisible)
        {
            this.Context.IsFilterMenuVisible = isFilterMenuVisible;
        }

        private void OnFiltersChanged()
        {
            // An empty filter collection gives false; one or more filters give true.
            this.Context.AnyFiltersActive = this.FiltersModel.Filters.Any();
        }

        private void OnOpenFilterMenu()
        {
            this.SetFilterMenuVisibilitySignal.Dispatch(true);
        }

        private void OnSelectCategory(ClothingCategoryContext category)
        {
            // The category itself is ignored, and any selection closes the menu.
            // CategorySelectionMediator dispatches this signal only for categories without sub
            // categories.
            this.SetCatalogMenuVisibility.Dispatch(false);
        }

        private void OnShuffle()
        {
            // Shuffling reuses the cancel path, so it dispatches both the cancel signal and the
            // hide request.
            this.OnCancel();
        }
    }
}
