/*
 * Keeps an index from each look, a sequence of clothing strings, to a random thumbnail name, and
 * stores the PNG for that name as a file in the given directory. The index is read once from a
 * JSON file by the constructor and kept in a dictionary whose keys are compared by content through
 * CompareClothings. SetThumbnail makes a name if the look has none, rewrites the whole index, and
 * then writes the image. GetThumbnail returns null both when no name is mapped and when the mapped
 * image file is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Slash.Collections.Utils;
using Belterex.Catalog.Core.Thumbnails.Scripts.Data;
using Belterex.Catalog.Core.Thumbnails.Scripts.Serialization;

namespace Belterex.Catalog.Core.Thumbnails.Services
{
    /// <summary>
    /// Maps between looks and their accompanying thumbnails.
    /// </summary>
    public class LookThumbnailService
    {
        /// <summary>
        /// Index file, kept in the same directory as the PNG files.
        /// </summary>
        private const string DatabaseFilename = "thumbnails.json";

        private readonly string path;

        /// <summary>
        /// Allows us to perform dictionary lookups with sequences, instead of having to create explicit keys.
        /// </summary>
        private readonly Dictionary<IEnumerable<string>, string> clothingsThumbnailNameMapping =
            new Dictionary<IEnumerable<string>, string>(new CompareClothings());

        /// <summary>
        /// The index is loaded here, so a missing file leaves the mapping empty and a read error
        /// propagates out of the constructor.
        /// </summary>
        public LookThumbnailService(string path)
        {
            this.path = path;
            LoadDatabase();
        }

        private string DatabasePath
        {
            get { return Path.Combine(this.path, DatabaseFilename); }
        }

        /// <summary>
        /// Returns the thumbnail for a given look.
        /// </summary>
        /// <param name="clothings"> Look to look up thumbnail for. </param>
        /// <returns> Thumbnail for look, or null, if no thumbnail exist yet. </returns>
        public byte[] GetThumbnail(IEnumerable<string> clothings)
        {
            // Lookup without creation, so reading never adds entries or writes the index.
            var thumbnailName = this.GetThumbnailName(clothings);
            if (string.IsNullOrEmpty(thumbnailName))
            {
                return null;
            }
            return GetThumbnail(thumbnailName);
        }

        /// <summary>
        /// Saves the thumbnail for the given look in the database.
        /// </summary>
        /// <param name="clothings"> Look. </param>
        /// <param name="pngImageBytes"> Thumbnail image. </param>
        public void SetThumbnail(IEnumerable<string> clothings, byte[] pngImageBytes)
        {
            // The name is created and the index saved before the image is written, so the look is
            // mapped even if the image write later throws.
            var thumbnailName = this.GetThumbnailName(clothings, createIfNecessary: true);
            SetThumbnail(thumbnailName, pngImageBytes);
        }

        private string CreateUniqueThumbnailName()
        {
            var fileName = Path.GetRandomFileName();
            // Retries until no look already uses the name; each check scans all mapped names.
            while (this.clothingsThumbnailNameMapping.Values.Contains(fileName))
            {
                // if the name exists already, make sure we create a new one
                fileName = Path.GetRandomFileName();
            }
            return fileName;
        }

        private void EnsureDirectoryExists(string filePath)
        {
            // GetDirectoryName returns null for a root path, in which case nothing is created.
            var directory = Path.GetDirectoryName(filePath);
            if (directory != null && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        private byte[] GetThumbnail(string thumbnailName)
        {
            var filePath = this.GetThumbnailPath(thumbnailName);
            // A mapped name without an image file is treated like an unknown look.
            if (!File.Exists(filePath))
            {
                return null;
            }
            return File.ReadAllBytes(filePath);
        }

        internal string GetThumbnailName(IEnumerable<string> clothings, bool createIfNecessary = false)
        {
            // Materialised once so the caller's sequence is enumerated a single time and a stored
            // key is a separate list the caller cannot change afterwards.
            var clothingsList = clothings.ToList();
            string thumbnailName;
            // On a miss without creation, TryGetValue leaves thumbnailName null, which the callers
            // turn into a null result.
            if (!this.clothingsThumbnailNameMapping.TryGetValue(clothingsList, out thumbnailName))
            {
                if (createIfNecessary)
                {
                    thumbnailName = this.CreateUniqueThumbnailName();
                    this.clothingsThumbnailNameMapping[clothingsList] = thumbnailName;
                    // Every new name rewrites the complete index file at once.
                    SaveDatabase();
                }
            }
            return thumbnailName;
        }

        private string GetThumbnailPath(string thumbnailName)
        {
            // The PNG path is the directory plus the name plus ".png".
            return Path.Combine(this.path, thumbnailName + ".png");
        }

        private void LoadDatabase()
        {
            // Without an index file the mapping stays empty.
            if (!File.Exists(DatabasePath))
            {
                return;
            }

            using (var streamReader = new StreamReader(new FileStream(DatabasePath, FileMode.Open)))
            {
                var database = ThumbnailJsonSerialization.Deserialize(streamReader);
                if (database != null && database.Thumbnails != null)
                {
                    // Existing entries are only cleared when the file holds a thumbnail table; a
                    // null result keeps the current mapping.
                    this.clothingsThumbnailNameMapping.Clear();
                    foreach (var item in database.Thumbnails)
                    {
                        // The file maps name to clothings, so it is inverted here; if two names
                        // hold the same sequence, the later one wins.
                        this.clothingsThumbnailNameMapping[item.Value] = item.Key;
                    }
                }
            }
        }

        private void SaveDatabase()
        {
            this.EnsureDirectoryExists(DatabasePath);
            // FileMode.Create truncates any old file, so the index is always written out in full.
            using (var streamWriter = new StreamWriter(new FileStream(DatabasePath, FileMode.Create)))
            {
                var thumbnails = new Dictionary<string, IEnumerable<string>>();
                if (this.clothingsThumbnailNameMapping != null)
                {
                    foreach (var clothingsThumbnail in this.clothingsThumbnailNameMapping)
                    {
                        // Inverted back to name to clothings; each name appears once in the
                        // mapping, so no entry overwrites another.
                        thumbnails[clothingsThumbnail.Value] = clothingsThumbnail.Key;
                    }
                }
                var database = new ThumbnailDatabase
                {
                    Thumbnails = thumbnails,
                };
                ThumbnailJsonSerialization.Serialize(streamWriter, database);
            }
        }

        private void SetThumbnail(string thumbnailName, byte[] pngImageBytes)
        {
            var filePath = this.GetThumbnailPath(thumbnailName);
            // WriteAllBytes replaces any earlier image for the same name.
            this.EnsureDirectoryExists(filePath);
            File.WriteAllBytes(filePath, pngImageBytes);
        }

        /// <summary>
        /// Compares sequences as keys for dictionaries.
        /// </summary>
        public class CompareClothings : IEqualityComparer<IEnumerable<string>>
        {
            #region Public Methods and  Operators

            /// <summary>
            /// Element-wise and order-sensitive, so ["a","b"] and ["b","a"] are different looks;
            /// two nulls are equal, one null is not.
            /// </summary>
            public bool Equals(IEnumerable<string> x, IEnumerable<string> y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (ReferenceEquals(x, null))
                {
                    return false;
                }
                if (ReferenceEquals(y, null))
                {
                    return false;
                }

                return x.SequenceEqual(y);
            }

            public int GetHashCode(IEnumerable<string> obj)
            {
                // Must give equal sequences equal hashes, or dictionary lookups miss matching
                // keys.
                return CollectionUtils.GetSequenceHashCode(obj);
            }

            #endregion
        }
    }
}
