/*
 * Data-bindable context exposing the category button contexts; the collection sits in a Property
 * so bindings see a replaced collection, and it starts empty rather than null.
 */
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.ClothingCategories.Contexts;

namespace Belterex.Catalog.Core.ClothingCategories.Views
{
    public class ClothingCategorySelectionPageContext : Slash.Unity.DataBind.Core.Data.Context
    {
        private readonly Property<Collection<ClothingCategoryButtonContext>> categoryButtonsProperty
            = new Property<Collection<ClothingCategoryButtonContext>>(new Collection<ClothingCategoryButtonContext>());

        public Collection<ClothingCategoryButtonContext> CategoryButtons
        {
            get { return this.categoryButtonsProperty.Value; }
            set { this.categoryButtonsProperty.Value = value; }
        }
    }
}
