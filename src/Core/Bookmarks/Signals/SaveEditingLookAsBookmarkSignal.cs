/*
 * A request with no parameters to bookmark the look that is being edited.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Bookmarks.Signals {
    public class SaveEditingLookAsBookmarkSignal : Signal { }
}
