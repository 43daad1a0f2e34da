/*
 * Reads and writes a BookmarksModel as a JSON object that maps bookmark ids to bookmarks, going
 * through the model's dictionary form in both directions. Json.NET writes the int keys as property
 * names and parses them back to ints. Both methods share one lazily created serializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Belterex.Catalog.Core.Bookmarks.Models;

namespace Belterex.Catalog.Core.Bookmarks.Serialization {
    public static class BookmarkJsonSerialization {
        private static JsonSerializer serializer;

        private static JsonSerializer Serializer {
            // Null fields are left out of the output instead of being written as null.
            get { return serializer ?? (serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore }); }
        }

        public static BookmarksModel DeserializeFromText(TextReader textReader) {
            if(textReader == null) {
                throw new ArgumentNullException("textReader", "Text reader is null");
            }
            using(JsonReader reader = new JsonTextReader(textReader)) {
                var bookmarkDictionary = Serializer.Deserialize<Dictionary<int, BookmarkModel>>(reader);
                // JSON that holds only null gives a null model rather than an empty one.
                return bookmarkDictionary == null ? null : new BookmarksModel(bookmarkDictionary);
            }
        }

        public static void SerializeToText(BookmarksModel bookmarks, TextWriter textWriter) {
            if(textWriter == null) {
                throw new ArgumentNullException("textWriter", "Text writer is null");
            }
            if(bookmarks == null) {
                // A null model is written as an empty object, which reads back as an empty
                // BookmarksModel.
                textWriter.Write("{}");
                return;
            }
            using(JsonWriter jsonWriter = new JsonTextWriter(textWriter)) {
                Serializer.Serialize(jsonWriter, bookmarks.GetBookmarkDictionary(), typeof (Dictionary<int, BookmarkModel>));
            }
        }
    }
}
