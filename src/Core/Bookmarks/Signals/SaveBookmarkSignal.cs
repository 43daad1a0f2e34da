/*
 * Requests saving one bookmark. The params pair the bookmark with a callback that receives an int
 * result.
 */
using System;
using Belterex.Catalog.Core.Bookmarks.Models;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class SaveBookmarkSignal : Signal<SaveBookmarkParams> { }

    public class SaveBookmarkParams {
        public BookmarkModel Bookmark;

        public Action<int> Callback;
    }
}
