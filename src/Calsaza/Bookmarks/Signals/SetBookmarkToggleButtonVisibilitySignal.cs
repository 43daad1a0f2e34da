using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.Bookmarks.Signals
{
    /// <summary>
    /// Sets the visibility of the bookmark toggle button.
    /// </summary>
    public class SetBookmarkToggleButtonVisibilitySignal : Signal<bool>
    {
    }
}
