/*
 * Finds the bookmark for a look by turning the look's clothings into a list of identifiers. A null
 * look gives 0, the same value FindBookmark returns when nothing matches.
 */
using System.Linq;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Looks;

namespace Belterex.Catalog.Core.Bookmarks.Utils {
    public static class BookmarksLookExtensionMethods {
        public static int FindBookmark(this BookmarksModel bookmarks, LookContext look) {
            if(look == null) {
                return 0;
            }
            return bookmarks.FindBookmark(look.Clothings.Select(clothing => clothing.Identifier).ToList());
        }
    }
}
