/*
 * Keeps bookmarks as a list of id and bookmark pairs with the most recent first, and converts to
 * and from the id-keyed dictionary used for JSON. AddBookmark assigns ids and moves an equal
 * bookmark to the front instead of adding it again. FindBookmark and RemoveBookmark look entries
 * up by clothings or by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Slash.Collections.Extensions;

namespace Belterex.Catalog.Core.Bookmarks.Models {
    [Serializable]
    public class BookmarksModel {
        public BookmarksModel() {
            Bookmarks = new List<KeyValuePair<int, BookmarkModel>>();
        }

        public BookmarksModel(Dictionary<int, BookmarkModel> bookmarkDictionary) {
            Bookmarks = bookmarkDictionary.ToList();
        }

        public List<KeyValuePair<int, BookmarkModel>> Bookmarks { get; private set; }

        /// <summary>
        /// Returns the id of the stored bookmark. Example: with [(3,A),(1,B)], adding a bookmark
        /// equal to B gives [(1,B),(3,A)] and returns 1. Adding a new C takes id 3+1=4 and gives
        /// [(4,C),(1,B),(3,A)].
        /// </summary>
        public int AddBookmark(BookmarkModel bookmark) {
            if(Bookmarks == null) {
                Bookmarks = new List<KeyValuePair<int, BookmarkModel>>();
            }
            // look for bookmark with same data
            var existingBookmarkIndex = Bookmarks.FindIndex(pair => pair.Value.Equals(bookmark));
            // if found, move to first position
            if(existingBookmarkIndex >= 0) {
                Bookmarks.Move(existingBookmarkIndex, 0);
                return Bookmarks[0].Key;
            }
            // if not found, add at first position
            var nextBookmarkId = GetNextBookmarkId();
            Bookmarks.Insert(0, new KeyValuePair<int, BookmarkModel>(nextBookmarkId, bookmark));
            return nextBookmarkId;
        }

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
            return Equals((BookmarksModel) obj);
        }

        /// <summary>
        /// Returns the id of the first bookmark in list order whose clothings pass ScrambledEquals.
        /// The result 0 means no match, and it cannot collide with an id from GetNextBookmarkId
        /// because those start at 1.
        /// </summary>
        public int FindBookmark(IList<string> clothings) {
            foreach(var bookmark in Bookmarks) {
                if(clothings.ScrambledEquals(bookmark.Value.Clothings)) {
                    return bookmark.Key;
                }
            }
            return 0;
        }

        public Dictionary<int, BookmarkModel> GetBookmarkDictionary() {
            var bookmarkDictionary = new Dictionary<int, BookmarkModel>();
            foreach(var bookmark in Bookmarks) {
                // Dictionary.Add throws on a repeated key, so the list must hold unique ids, which
                // AddBookmark keeps.
                bookmarkDictionary.Add(bookmark.Key, bookmark.Value);
            }
            return bookmarkDictionary;
        }

        public IEnumerable<BookmarkModel> GetBookmarks() {
            if(Bookmarks == null) {
                yield break;
            }
            foreach(var bookmark in Bookmarks) {
                yield return bookmark.Value;
            }
        }

        public override int GetHashCode() {
            return Bookmarks?.GetHashCode() ?? 0;
        }

        public bool RemoveBookmark(int bookmarkId) {
            // With a null list the null-conditional gives null, and null > 0 is false, so false is
            // returned.
            return Bookmarks?.RemoveAll(pair => pair.Key == bookmarkId) > 0;
        }

        protected bool Equals(BookmarksModel other) {
            return Bookmarks.SequenceEqual(other.Bookmarks);
        }

        private int GetNextBookmarkId() {
            // The next id is one more than the highest id, not the count, so a removed id is not
            // reused while a higher id exists. For example, keys 1, 4 and 2 give 5, and an empty
            // list gives 1.
            return Bookmarks.Count <= 0 ? 1 : Bookmarks.Select(pair => pair.Key).Max() + 1;
        }
    }
}
