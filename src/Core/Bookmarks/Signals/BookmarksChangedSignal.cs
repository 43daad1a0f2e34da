/*
 * Carries no data, and the module maps it to the command that saves bookmarks.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class BookmarksChangedSignal : Signal { }
}
