using strange.extensions.signal.impl;
using Belterex.Catalog.Core.ClothingCategories.Contexts;

namespace Belterex.Catalog.Calsaza.CategorySelection.Models
{
    /// <summary>
    /// Represents the model of the category selection.
    /// </summary>
    public class CategorySelectionModel
    {
        /// <summary>
        /// Gets or sets whether the selection is visible.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the selected category.
        /// </summary>
        public ClothingCategoryContext SelectedCategory { get; set; }
    }
}
