/*
 * Holds two bindable button collections: the top-level categories and the sub categories of the
 * current choice. Each collection is wrapped in a CategorySelectionList, which keeps one
 * highlighted button per collection. Both lists feed the same SelectCategory event, so a listener
 * receives the category without knowing which collection it came from.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.ClothingCategories.Contexts;

namespace Belterex.Catalog.Calsaza.CategorySelection.Views
{
    public class CategorySelectionContext : Context
    {
        private readonly Property<Collection<CategoryButtonContext>> categoryButtonsProperty =
            new Property<Collection<CategoryButtonContext>>(new Collection<CategoryButtonContext>());

        private readonly CategorySelectionList subCategorySelectionList;

        private readonly Property<Collection<CategoryButtonContext>> subCategoryButtonsProperty =
            new Property<Collection<CategoryButtonContext>>(new Collection<CategoryButtonContext>());

        private readonly CategorySelectionList topCategorySelectionList;

        public CategorySelectionContext()
        {
            // The field initializers have already created both collections, so each list observes
            // the same instance that the getters hand to the view and the mediator.
            this.topCategorySelectionList = new CategorySelectionList(this.CategoryButtons);
            this.topCategorySelectionList.SelectCategory += this.OnSelectCategory;

            this.subCategorySelectionList = new CategorySelectionList(this.SubCategoryButtons);
            this.subCategorySelectionList.SelectCategory += this.OnSelectCategory;
        }

        public Collection<CategoryButtonContext> CategoryButtons
        {
            get { return this.categoryButtonsProperty.Value; }
        }

        public Collection<CategoryButtonContext> SubCategoryButtons
        {
            get { return this.subCategoryButtonsProperty.Value; }
        }

        public event Action<ClothingCategoryContext> SelectCategory;

        private void OnSelectCategory(ClothingCategoryContext category)
        {
            var handler = this.SelectCategory;
            if (handler != null)
            {
                handler(category);
            }
        }
    }
}
