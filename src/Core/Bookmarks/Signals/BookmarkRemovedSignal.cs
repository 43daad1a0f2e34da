/*
 * Carries the id of a bookmark that has been removed.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class BookmarkRemovedSignal : Signal<int> { }
}
