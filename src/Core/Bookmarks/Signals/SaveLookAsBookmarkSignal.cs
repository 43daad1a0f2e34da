/*
 * Requests bookmarking a given look context, with a callback that receives an int result.
 */
using System;
using strange.extensions.signal.impl;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Looks;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class SaveLookAsBookmarkSignal : Signal<SaveLookAsBookmarkParams> { }

    public class SaveLookAsBookmarkParams {
        public LookContext Look;

        public Action<int> Callback;
    }
}
