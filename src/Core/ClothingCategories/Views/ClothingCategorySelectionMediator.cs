/*
 * Keeps a ClothingCategorySelectionView supplied with a ClothingCategorySelectionContext and
 * forwards the user's choices. The context is built from the category contexts in
 * ClothingCategoryContextService, starting at the index of
 * ClothingSelectionService.SelectedCategory. It is built once on registration and again each time
 * ClothingCategoriesInitializedSignal fires. When the bound context raises CategoryChanged, the
 * mediator dispatches ChangeSelectedCategorySignal with the context's selected category instead of
 * changing the selection service itself.
 */
using System.Linq;
using JetBrains.Annotations;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.ClothingCategories.Services;
using Belterex.Catalog.Core.ClothingCategories.Signals;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;

namespace Belterex.Catalog.Core.ClothingCategories.Views
{
    public class ClothingCategorySelectionMediator : DataContextMediator<ClothingCategorySelectionView,
        ClothingCategorySelectionContext>
    {
        [Inject]
        [UsedImplicitly]
        public ChangeSelectedCategorySignal ChangeSelectedCategorySignal { get; set; }

        [Inject]
        [UsedImplicitly]
        public ClothingCategoriesInitializedSignal ClothingCategoriesInitializedSignal { get; set; }

        [Inject]
        [UsedImplicitly]
        public ClothingCategoryContextService ClothingCategoryContextService { get; set; }

        [Inject]
        [UsedImplicitly]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            // Subscribed before the first InitContext and removed in OnRemove, so a removed
            // mediator no longer rebuilds its view's context.
            this.ClothingCategoriesInitializedSignal.AddListener(this.OnClothingCategoriesInitialized);

            this.InitContext();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            this.ClothingCategoriesInitializedSignal.RemoveListener(this.OnClothingCategoriesInitialized);
        }

        protected override void RegisterContext(ClothingCategorySelectionContext context)
        {
            context.CategoryChanged += this.OnCategoryChanged;
        }

        protected override void UnregisterContext(ClothingCategorySelectionContext context)
        {
            // Detaches the same handler that RegisterContext attached, so a replaced context no
            // longer dispatches the signal.
            context.CategoryChanged -= this.OnCategoryChanged;
        }

        private void InitContext()
        {
            // Materialized into a list so IndexOf can locate the selected category; if that
            // category is not in the list, IndexOf yields -1 and that value is passed to the
            // context.
            var categoryContexts = this.ClothingCategoryContextService.Contexts.ToList();

            var context
                = new ClothingCategorySelectionContext(
                    categoryContexts,
                    categoryContexts.IndexOf(
                        this.ClothingSelectionService.SelectedCategory));

            this.View.Context = context;
        }

        private void OnCategoryChanged()
        {
            this.ChangeSelectedCategorySignal.Dispatch(this.Context.SelectedCategory);
        }

        private void OnClothingCategoriesInitialized()
        {
            // Builds a fresh context rather than updating the old one, so the view gets the new
            // category list and the current selection together.
            this.InitContext();
        }
    }
}
