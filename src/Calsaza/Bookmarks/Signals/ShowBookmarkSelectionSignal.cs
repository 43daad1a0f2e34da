using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.Bookmarks.Signals
{
    /// <summary>
    /// Signal to show bookmark selection.
    /// </summary>
    public class ShowBookmarkSelectionSignal : Signal
    {
    }
}
