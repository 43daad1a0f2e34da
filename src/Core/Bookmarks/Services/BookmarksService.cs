/*
 * Owns the single in-memory BookmarksModel and writes it as JSON to a file under Unity's
 * persistent data path.
 */
using System;
using System.IO;
using UnityEngine;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Bookmarks.Serialization;

namespace Belterex.Catalog.Core.Bookmarks.Services {
    public class BookmarksService {
        private BookmarksModel bookmarks;

        public String FilePath = "Bookmarks.json";

        public BookmarksService() {
            Bookmarks = new BookmarksModel();
        }

        public BookmarksModel Bookmarks {
            // The getter never returns null: after null is set, the next read creates an empty
            // model.
            get { return bookmarks ?? (bookmarks = new BookmarksModel()); }
            set { bookmarks = value; }
        }

        public void SaveBookmarks() {
            var filePath = Path.Combine(Application.persistentDataPath, FilePath);
            // FileMode.Create truncates an existing file, so each save replaces the previous
            // contents.
            using(var textWriter = new StreamWriter(new FileStream(filePath, FileMode.Create))) {
                BookmarkJsonSerialization.SerializeToText(Bookmarks, textWriter);
            }
        }
    }
}
