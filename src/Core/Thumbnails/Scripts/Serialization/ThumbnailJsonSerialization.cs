/*
 * Reads and writes ThumbnailDatabase as JSON through one lazily created Json.NET serializer shared
 * by both methods. Each call wraps the given reader or writer and disposes the wrapper. With
 * Json.NET's defaults, that also closes the underlying TextReader or TextWriter.
 */
using System.IO;
using Newtonsoft.Json;
using Belterex.Catalog.Core.Thumbnails.Scripts.Data;

namespace Belterex.Catalog.Core.Thumbnails.Scripts.Serialization {
	public static class ThumbnailJsonSerialization {
		static JsonSerializer serializer;

		static JsonSerializer Serializer => serializer ?? (serializer = new JsonSerializer());

		public static ThumbnailDatabase Deserialize(TextReader textReader) {
			using (var jsonReader = new JsonTextReader(textReader)) {
				return Serializer.Deserialize<ThumbnailDatabase>(jsonReader);
			}
		}

		public static void Serialize(TextWriter textWriter, ThumbnailDatabase database) {
			using (var jsonWriter = new JsonTextWriter(textWriter)) {
				Serializer.Serialize(jsonWriter, database);
			}
		}
	}
}
