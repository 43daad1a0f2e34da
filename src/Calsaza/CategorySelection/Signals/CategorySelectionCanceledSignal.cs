using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.CategorySelection.Signals
{
    /// <summary>
    /// Notifies that the selection has been canceled.
    /// </summary>
    public class CategorySelectionCanceledSignal : Signal
    {
    }
}
