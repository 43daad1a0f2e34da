/*
 * Carries the id and the model of a bookmark that has been added.
 */
using Belterex.Catalog.Core.Bookmarks.Models;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class BookmarkAddedSignal : Signal<int, BookmarkModel> { }
}
