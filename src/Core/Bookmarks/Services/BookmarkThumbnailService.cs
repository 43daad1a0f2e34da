/*
 * Produces a bookmark's thumbnail inside a Unity coroutine and caches it per bookmark. A bookmark
 * with one clothing takes that clothing's thumbnail from its asset bundle config and waits on the
 * nested load. A bookmark with any other number of clothings asks LookThumbnailService for a
 * texture of the whole look. In either case the result is stored and handed to onLoad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Slash.Collections.Utils;
using Slash.Math.Algebra.Vectors;
using UnityEngine;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Thumbnails.Services;

namespace Belterex.Catalog.Core.Bookmarks.Services {
    public class BookmarkThumbnailService {
        /// <summary>
        /// Lookups go through BookmarkModel's overridden Equals and GetHashCode, not by reference.
        /// </summary>
        private readonly Dictionary<BookmarkModel, ClothingThumbnailData> bookmarkThumbnails = new Dictionary<BookmarkModel, ClothingThumbnailData>(); 

        [Inject]
        public ClothingAssetBundleService ClothingAssetBundleService { get; set; }

        [Inject]
        public ClothingContextService ClothingContextService { get; set; }

        [Inject]
        public LookThumbnailService LookThumbnailService { get; set; }

        public IEnumerator GetThumbnail(BookmarkModel bookmark, Action<ClothingThumbnailData> onLoad) {
            ClothingThumbnailData thumbnail;
            // if thumbnail exists, return it directly
            if(bookmarkThumbnails.TryGetValue(bookmark, out thumbnail)) {
                onLoad?.Invoke(thumbnail);
                yield break;
            }
            // create look
            if(bookmark.Clothings.Count == 1) {
                var clothingIdentifier = bookmark.Clothings[0];
                var context = ClothingContextService.GetContext(clothingIdentifier);
                // Yielding the load coroutine suspends this one until that load finishes, so the
                // success callback has set thumbnail before it is stored. The error callback
                // ignores the exception, and thumbnail stays null.
                yield return ClothingAssetBundleService.LoadClothingThumbnail(context.Config, clothingThumbnail => {
                    thumbnail = new ClothingThumbnailData {
                        Texture = clothingThumbnail.Texture,
                        TextureSize = clothingThumbnail.TextureSize
                    };
                }, exception => { });
            } else {
                // Bookmarks with zero or several clothings come here. When no look texture is
                // returned, the error is logged and thumbnail stays null.
                var lookThumbnail = LookThumbnailService.GetThumbnailAsTexture2D(bookmark.Clothings);
                if(lookThumbnail != null) {
                    thumbnail = new ClothingThumbnailData {
                        Texture = lookThumbnail,
                        TextureSize = new Vector2I(lookThumbnail.width, lookThumbnail.height)
                    };
                } else {
                    Debug.LogErrorFormat("No thumbnail found for bookmark with clothings '{0}'", CollectionUtils.Implode(bookmark.Clothings, ";"));
                }
            }
            bookmarkThumbnails[bookmark] = thumbnail;
            onLoad?.Invoke(thumbnail);
        }
    }
}
