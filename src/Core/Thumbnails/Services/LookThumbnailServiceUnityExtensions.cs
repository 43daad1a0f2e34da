using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Belterex.Catalog.Core.Thumbnails.Services;
using Object = UnityEngine.Object;

namespace Belterex.Catalog.Core.Thumbnails.Services
{
    public static class LookThumbnailServiceUnityExtensions
    {
        #region Static Fields

        /// <summary>
        /// Keyed by thumbnail file name, while the texture cache is keyed by clothings; both live
        /// for the whole process and are never pruned.
        /// </summary>
        private static readonly Dictionary<string, Sprite> SpriteCache = new Dictionary<string, Sprite>();

        private static readonly Dictionary<IEnumerable<string>, Texture2D> TextureCache =
            new Dictionary<IEnumerable<string>, Texture2D>(new LookThumbnailService.CompareClothings());

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns the thumbnail for a given look as Sprite.
        /// </summary>
        /// <param name="service"> Service. </param>
        /// <param name="clothings"> Look to look up thumbnail for. </param>
        /// <returns> Thumbnail or null. </returns>
        public static Sprite GetThumbnailAsSprite(this LookThumbnailService service, IEnumerable<string> clothings)
        {
            var clothingsList = clothings.ToList();
            // Looks with no stored name get no sprite even if a placeholder texture is cached for
            // them.
            var thumbnailName = service.GetThumbnailName(clothingsList);
            if (string.IsNullOrEmpty(thumbnailName))
            {
                return null;
            }
            Sprite sprite;
            var texture = service.GetThumbnailAsTexture2D(clothingsList);
            // A sprite of a texture that SetThumbnail has since replaced is made again.
            if (!SpriteCache.TryGetValue(thumbnailName, out sprite) || sprite.texture != texture)
            {
                if (texture != null)
                {
                    // The pivot is the bottom-left corner, Vector2.zero, and the sprite covers the
                    // whole texture.
                    sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                    SpriteCache[thumbnailName] = sprite;
                }
            }
            return sprite;
        }

        /// <summary>
        /// Returns the thumbnail for a given look as Texture2D.
        /// </summary>
        /// <param name="service"> Service. </param>
        /// <param name="clothings"> Look to look up thumbnail for. </param>
        /// <returns> Thumbnail or null. </returns>
        public static Texture2D GetThumbnailAsTexture2D(this LookThumbnailService service, IEnumerable<string> clothings)
        {
            var clothingsList = clothings.ToList();

            Texture2D texture;
            // Cache hits include placeholders, which are returned even though nothing was saved to
            // disk.
            if (!TextureCache.TryGetValue(clothingsList, out texture))
            {
                var thumbnail = service.GetThumbnail(clothingsList);
                if (thumbnail == null)
                {
                    return null;
                }

                texture = new Texture2D(0, 0); // size doesn't matter as we're dynamically resizing it
                // LoadImage replaces the texture size with the decoded image's size.
                texture.LoadImage(thumbnail);

                TextureCache.Add(clothingsList, texture);
            }
            return texture;
        }

        /// <summary>
        /// Updates the thumbnail texture for a look. Does not change the actual database.
        /// </summary>
        /// <param name="service"> Service. </param>
        /// <param name="clothings"> Look to update/add. </param>
        /// <param name="thumbnail"> Thumbnail. </param>
        public static void SetThumbnailPlaceholder(
            this LookThumbnailService service,
            IEnumerable<string> clothings,
            Texture2D thumbnail)
        {
            var clothingsList = clothings.ToList();
            // Only the in-memory texture is replaced; the next lookup returns it until the process
            // ends or SetThumbnail overwrites it.
            TextureCache[clothingsList] = thumbnail;
        }

        /// <summary>
        /// Sets the thumbnail for a given look.
        /// </summary>
        /// <param name="service"> Service. </param>
        /// <param name="clothings"> Look to update/add. </param>
        /// <param name="thumbnail"> Thumbnail. </param>
        public static void SetThumbnail(
            this LookThumbnailService service,
            IEnumerable<string> clothings,
            Texture2D thumbnail)
        {
            var clothingsList = clothings.ToList();

            // The cache is updated before encoding and disk writes, so a failing write still
            // leaves the new texture visible.
            TextureCache[clothingsList] = thumbnail;

            service.SetThumbnail(clothingsList, thumbnail.EncodeToPNG());
        }

        #endregion
    }
}
