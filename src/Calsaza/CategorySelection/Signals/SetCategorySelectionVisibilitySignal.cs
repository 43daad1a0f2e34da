using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.CategorySelection.Signals
{
    /// <summary>
    /// Signal containing a boolean whether to set the category selection UI visible.
    /// </summary>
    public class SetCategorySelectionVisibilitySignal : Signal<bool>
    {
    }
}
