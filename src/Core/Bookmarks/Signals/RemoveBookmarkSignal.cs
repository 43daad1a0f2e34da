/*
 * Carries the id of the bookmark to remove to its mapped command.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class RemoveBookmarkSignal : Signal<int> { }
}
