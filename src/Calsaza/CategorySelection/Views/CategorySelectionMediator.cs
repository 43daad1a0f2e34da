/*
 * Fills the category selection view's button collections from the category and clothing services
 * and routes clicks. Top-level buttons are rebuilt on registration, when categories finish
 * initializing and whenever filters change. Only roots with visible clothing, either their own or
 * in a direct child, keep a button. A click on a category with sub categories fills the sub
 * category collection. A click on one without them dispatches SelectCategorySignal.
 */
using System.Collections.Generic;
using System.Linq;
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.ClothingCategories.Services;
using Belterex.Catalog.Core.ClothingCategories.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Filters.Signals;
using Belterex.Catalog.Calsaza.CategorySelection.Models;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using FiltersModel = Belterex.Catalog.Core.Filters.Models.FiltersModel;

namespace Belterex.Catalog.Calsaza.CategorySelection.Views
{
    public class CategorySelectionMediator : DataContextMediator<CategorySelectionView, CategorySelectionContext>
    {
        [Inject]
        public CategorySelectionModel CategorySelectionModel { get; set; }

        [Inject]
        public ClothingCategoriesInitializedSignal ClothingCategoriesInitializedSignal { get; set; }

        /// <summary>
        /// Access via injection to clothing category contexts.
        /// </summary>
        [Inject]
        public ClothingCategoryContextService ClothingCategoryContextService { get; set; }

        [Inject]
        public ClothingContextService ClothingContextService { get; set; }

        [Inject]
        public Core.Filters.Signals.FiltersChangedSignal FiltersChangedSignal { get; set; }

        [Inject]
        public FiltersModel FiltersModel { get; set; }

        [Inject]
        public SelectCategorySignal SelectCategorySignal { get; set; }

        protected override void RegisterContext(CategorySelectionContext context)
        {
            base.RegisterContext(context);

            context.SelectCategory += this.OnSelectCategory;
            this.ClothingCategoriesInitializedSignal.AddListener(this.OnClothingCategoriesInitialized);
            this.FiltersChangedSignal.AddListener(this.OnFiltersChanged);
            this.UpdateCategoryButtons();
        }

        protected override void UnregisterContext(CategorySelectionContext context)
        {
            base.UnregisterContext(context);

            context.SelectCategory -= this.OnSelectCategory;
            this.ClothingCategoriesInitializedSignal.RemoveListener(this.OnClothingCategoriesInitialized);
            this.FiltersChangedSignal.RemoveListener(this.OnFiltersChanged);
        }

        /// <summary>
        /// True when at least one clothing belongs exactly to this category and passes the current
        /// filters; clothing in child categories does not count. Every call scans all clothing.
        /// </summary>
        private bool HasVisibleClothings(ClothingCategoryContext category)
        {
            return this.ClothingContextService.Contexts.Any((clt) =>
                clt.Category == category && this.FiltersModel.IsValid(clt));
        }

        private void OnClothingCategoriesInitialized()
        {
            this.UpdateCategoryButtons();
        }

        private void OnFiltersChanged()
        {
            this.UpdateCategoryButtons();
        }

        private void OnSelectCategory(ClothingCategoryContext clothingCategoryContext)
        {
            // A category with sub categories only opens its sub list and dispatches nothing. Sub
            // buttons raise the same context event, so clicking a sub category that has its own
            // children replaces the sub list with those children.
            if (clothingCategoryContext.HasSubCategories)
            {
                // Cleared before refilling so no children of the previous parent remain. It is not
                // cleared when a leaf category is chosen.
                this.Context.SubCategoryButtons.Clear();
                foreach (var subCategory in this.ClothingCategoryContextService.Contexts)
                {
                    if (subCategory.ParentCategory != clothingCategoryContext)
                    {
                        continue;
                    }

                    // Unlike top-level buttons, sub buttons may show categories without visible
                    // clothing when the view's ShowEmptyCategories is set.
                    if (!this.View.ShowEmptyCategories && !this.HasVisibleClothings(subCategory))
                    {
                        continue;
                    }

                    // The highlight comes from the model's selected category, so the chosen sub
                    // category appears selected when its parent is opened again.
                    this.Context.SubCategoryButtons.Add(new CategoryButtonContext
                    {
                        Category = subCategory,
                        IsSelected = this.CategorySelectionModel.SelectedCategory == subCategory
                    });
                }
            }
            else
            {
                this.SelectCategorySignal.Dispatch(clothingCategoryContext);
            }
        }

        private void UpdateCategoryButtons()
        {
            var categoryButtons = new List<CategoryButtonContext>();

            // Materialized once because the loop scans it again for each root category when
            // looking for children.
            var allCategories = this.ClothingCategoryContextService.Contexts.ToList();

            foreach (var category in allCategories)
            {
                if (category.ParentCategory != null)
                {
                    continue;
                }

                var hasDirectClothings = this.HasVisibleClothings(category);
                // With filters, there might be a case that there are no clothing with any of the selected category, but to
                // one of its child categories, but the clothing is filtered out (not shown). We want to hide the category
                // then as well.
                var hasSubClothings = allCategories.Any(
                    otherCategoryContext => otherCategoryContext.ParentCategory == category &&
                                            this.HasVisibleClothings(otherCategoryContext));

                // Only one level of children is checked. Example: a root with no clothing of its
                // own and one child holding a single clothing keeps its button while that clothing
                // passes the filters, and loses it once a filter rejects it.
                if (!hasDirectClothings && !hasSubClothings)
                {
                    continue;
                }

                categoryButtons.Add(new CategoryButtonContext
                {
                    Category = category
                });
            }

            // Buttons are collected first and copied in afterwards. The new buttons start
            // unselected, so any earlier highlight among the top buttons is lost.
            this.Context.CategoryButtons.Clear();
            foreach (var categoryButton in categoryButtons)
            {
                this.Context.CategoryButtons.Add(categoryButton);
            }
        }
    }
}
