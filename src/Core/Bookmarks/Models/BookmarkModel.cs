/*
 * A bookmark is the ordered list of clothing identifiers it saves, and equality compares those
 * lists so that identical selections count as one bookmark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Slash.Collections.Utils;

namespace Belterex.Catalog.Core.Bookmarks.Models {
    [Serializable]
    public class BookmarkModel {
        public List<String> Clothings;

        public override bool Equals(object obj) {
            if(ReferenceEquals(null, obj)) {
                return false;
            }
            if(ReferenceEquals(this, obj)) {
                return true;
            }
            if(obj.GetType() != GetType()) {
                return false;
            }
            return Equals((BookmarkModel) obj);
        }

        public override int GetHashCode() {
            return CollectionUtils.GetSequenceHashCode(Clothings);
        }

        /// <summary>
        /// Compares element by element in order, so ["a","b"] and ["b","a"] are different
        /// bookmarks.
        /// </summary>
        protected bool Equals(BookmarkModel other) {
            return Clothings.SequenceEqual(other.Clothings);
        }
    }
}
