/*
 * Thumbnail data that maps each string key to a sequence of strings; ThumbnailJsonSerialization
 * reads and writes it as JSON.
 */
using System.Collections.Generic;

namespace Belterex.Catalog.Core.Thumbnails.Scripts.Data {
    public class ThumbnailDatabase {
        public Dictionary<string, IEnumerable<string>> Thumbnails;
    }
}
