/*
 * Watches a collection of category buttons. It attaches to each button's Select event as the
 * observer registers the button and detaches as it unregisters it. On a click it marks that button
 * as the only selected one, then reports the button's category.
 */
using System;
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Foundation.Utils;
using Belterex.Catalog.Core.ClothingCategories.Contexts;

namespace Belterex.Catalog.Calsaza.CategorySelection.Views
{
    public class CategorySelectionList
    {
        private readonly IEnumerable<CategoryButtonContext> categoryButtons;

        private readonly CollectionObserver<CategoryButtonContext> categoryButtonsObserver;

        public CategorySelectionList(Collection<CategoryButtonContext> categoryButtons)
        {
            this.categoryButtons = categoryButtons;

            this.categoryButtonsObserver = new CollectionObserver<CategoryButtonContext>();

            this.categoryButtonsObserver.RegisterItem += (categoryButton) =>
            {
                categoryButton.Select += this.OnSelectCategoryButton;
            };

            this.categoryButtonsObserver.UnregisterItem += (categoryButton) =>
            {
                categoryButton.Select -= this.OnSelectCategoryButton;
            };

            this.categoryButtonsObserver.Init(categoryButtons);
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

        private void OnSelectCategoryButton(CategoryButtonContext categoryButton)
        {
            // Compares by reference. For buttons A, B and C and a click on B, A and C become false
            // and B becomes true; buttons in the other list are untouched.
            foreach (var cb in this.categoryButtons)
            {
                cb.IsSelected = categoryButton == cb;
            }

            // Raised after the highlight update with the button's Category, which is null if it
            // was never set.
            this.OnSelectCategory(categoryButton.Category);
        }
    }
}
