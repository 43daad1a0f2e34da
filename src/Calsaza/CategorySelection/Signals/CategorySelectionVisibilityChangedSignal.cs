using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.CategorySelection.Signals
{
    /// <summary>
    /// Notifies that the category selection visibility has changed.
    /// </summary>
    public class CategorySelectionVisibilityChangedSignal : Signal<bool>
    {
    }
}
