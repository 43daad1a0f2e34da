using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.CategorySelection.Signals
{
    /// <summary>
    /// Signal to remove the current selection of the category.
    /// </summary>
    public class UnselectCategorySignal : Signal
    {
    }
}
