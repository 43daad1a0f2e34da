/*
 * A request with no parameters, which the module maps to the bookmark loading command.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class LoadBookmarksSignal : Signal { }
}
