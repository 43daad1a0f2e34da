using strange.extensions.signal.impl;
using Belterex.Catalog.Core.ClothingCategories.Contexts;

namespace Belterex.Catalog.Calsaza.CategorySelection.Signals
{
    /// <summary>
    /// Notifies that a category has been selected.
    /// </summary>
    public class CategorySelectedSignal : Signal<ClothingCategoryContext>
    {
    }
}
