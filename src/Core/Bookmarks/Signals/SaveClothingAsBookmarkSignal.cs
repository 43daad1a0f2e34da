/*
 * Requests bookmarking a single clothing, passed as its clothing context, together with a callback
 * that receives an int result.
 */
using System;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Clothings.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class SaveClothingAsBookmarkSignal : Signal<SaveClothingAsBookmarkParams> { }

    public class SaveClothingAsBookmarkParams {
        public ClothingContext Clothing;

        public Action<int> Callback;
    }
}
