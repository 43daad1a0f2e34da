/*
 * Requests selection of a category and is bound to the command that applies it.
 */
using strange.extensions.signal.impl;
using Belterex.Catalog.Core.ClothingCategories.Contexts;

namespace Belterex.Catalog.Calsaza.CategorySelection.Signals
{
    public class SelectCategorySignal : Signal<ClothingCategoryContext>
    {
    }
}
