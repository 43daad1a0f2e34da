/*
 * A request with no parameters, which the module maps to the command that writes all bookmarks.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class SaveBookmarksSignal : Signal { }
}
