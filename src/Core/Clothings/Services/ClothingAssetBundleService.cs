/*
 * Loads clothing assets from Unity asset bundles and shares one bundle per clothing through a
 * reference count. LoadAssetBundle either joins an existing bundle entry or registers a new one
 * and limits how many downloads run at once. The thumbnail, gallery image and visualization
 * loaders each take one bundle reference through it and keep their result in a weak-reference
 * cache. Each cache entry owns that reference, so removing an entry calls UnloadAssetBundle, and
 * the bundle is unloaded with everything loaded from it once the count reaches zero. After
 * thumbnail and gallery loads, CleanUpCaches unloads unused assets, forces a collection and drops
 * entries whose targets are gone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.StrangeIoC.Coroutines;
using strange.extensions.context.impl;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Models;
using Belterex.Catalog.Core.ClothingCombination.Data;
using Belterex.Catalog.Data;
using Object = UnityEngine.Object;
using Vector3 = UnityEngine.Vector3;
using Vector4 = UnityEngine.Vector4;

namespace Belterex.Catalog.Core.Clothings.Services
{
    /// <summary>
    ///   Implementation of <see cref="IClothingVisualizationService" /> based on Unity's asset bundles.
    /// </summary>
    public class ClothingAssetBundleService : IClothingVisualizationService
    {
        /// <summary>
        /// Scratch list shared by the thumbnail and visualization sweeps and cleared at the start
        /// of each. Keys are collected first and removed afterwards, because a dictionary can't be
        /// changed while it is being enumerated.
        /// </summary>
        private readonly List<Clothing> clothingsToRemoveFromCache = new List<Clothing>();
        /// <summary>
        /// Gallery textures keyed by clothing plus texture name. The weak references let unused
        /// textures be collected, after which the sweep drops the entry together with its bundle
        /// reference.
        /// </summary>
        private readonly Dictionary<ClothingGalleryImage, WeakReference> galleryImageCache = new Dictionary<ClothingGalleryImage, WeakReference>();
        private readonly List<ClothingGalleryImage> galleryImagesToRemoveFromCache = new List<ClothingGalleryImage>();
        /// <summary>
        /// One entry per clothing whose bundle is loading or loaded. The entry exists from the
        /// first request until its reference count reaches zero or the load fails.
        /// </summary>
        private readonly Dictionary<Clothing, ClothingAssetBundle> loadedAssetBundles = new Dictionary<Clothing, ClothingAssetBundle>();
        /// <summary>
        /// Limit on downloads in flight: with four loading, a fifth request waits until the counter
        /// drops to three.
        /// </summary>
        private readonly int maxConcurrentLoadingAssetBundles = 4;
        private readonly Dictionary<Clothing, WeakReference> thumbnailCache = new Dictionary<Clothing, WeakReference>();
        private readonly Dictionary<Clothing, WeakReference> visualizationCache = new Dictionary<Clothing, WeakReference>();
        /// <summary>
        /// Number of downloads currently in flight. It goes up before
        /// ClothingAssetBundleUtils.LoadAssetBundle runs and down after it returns.
        /// </summary>
        private int loadingAssetBundles;

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        /// <inheritdoc />
        public void LoadClothingVisualization(Clothing clothing, Action<ClothingVisualization> onLoad, Action<Exception> onError)
        {
            // Returns at once; the result or error arrives later through the callbacks of the
            // coroutine started on the injected runner.
            this.CoroutineRunner.StartCoroutine(this.LoadClothingVisualizationCoroutine(clothing, onLoad, onError));
        }

        /// <inheritdoc />
        public IEnumerable<ClothingVisualization> GetLoadedClothingVisualizations()
        {
            foreach (var visualizationPair in this.visualizationCache)
            {
                // Targets that were already collected come back as null, so callers can see null
                // items until a sweep removes those entries.
                yield return visualizationPair.Value.Target as ClothingVisualization;
            }
        }

        /// <inheritdoc />
        public IEnumerator LoadAssetBundle(Clothing clothing, Action<AssetBundle> onLoad, Action<Exception> onError)
        {
            ClothingAssetBundle clothingAssetBundle;
            // A known entry, even one still loading, is joined instead of starting a second
            // download, and the caller takes one more reference.
            if (this.loadedAssetBundles.TryGetValue(clothing, out clothingAssetBundle))
            {
                // Asset bundle already loaded, use that
                clothingAssetBundle.RefCount++;

                this.LogFormat("Added ref count for asset bundle of clothing '{0}' (ref count: {1})", clothing.Identifier, clothingAssetBundle.RefCount);

                if (!clothingAssetBundle.IsLoaded)
                {
                    var closureClothingAssetBundle = clothingAssetBundle;
                    // Copied to a local so the wait predicate polls this entry. The coroutine that
                    // owns the download sets IsLoaded whether it succeeded or failed.
                    yield return new WaitUntil(() => closureClothingAssetBundle.IsLoaded);
                }

                // A null bundle after waiting means the owning download failed, so the joiner
                // reports an error instead of calling onLoad.
                if (clothingAssetBundle.AssetBundle != null)
                {
                    onLoad(clothingAssetBundle.AssetBundle);
                }
                else
                {
                    onError?.Invoke(new Exception("Loading asset bundle failed"));
                }

                yield break;
            }

            this.LogFormat("Loading asset bundle for clothing '{0}'", clothing.Identifier);

            clothingAssetBundle = new ClothingAssetBundle
            {
                RefCount = 1
            };
            // Registered before waiting for a download slot, so concurrent requests for the same
            // clothing join this entry rather than downloading it twice.
            this.loadedAssetBundles[clothing] = clothingAssetBundle;

            if (this.loadingAssetBundles >= this.maxConcurrentLoadingAssetBundles)
            {
                this.LogFormat("Too many asset bundles ({0}) loading right now, waiting until one of them is finished", this.loadingAssetBundles);

                yield return new WaitUntil(() => this.loadingAssetBundles < this.maxConcurrentLoadingAssetBundles);
            }

            this.loadingAssetBundles++;

            var assetBundleUrl = clothing.AssetBundleUrl;

            AssetBundle assetBundle = null;
            // The metadata version is passed along with the URL. Errors inside this call go
            // straight to onError, and a failure leaves assetBundle null.
            yield return ClothingAssetBundleUtils.LoadAssetBundle(assetBundleUrl, clothing.MetaData.Version, bundle =>
            {
                assetBundle = bundle;
            }, onError);

            this.loadingAssetBundles--;

            // Set even on failure, so waiters that joined this entry wake up and see the null
            // bundle.
            clothingAssetBundle.IsLoaded = true;

            if (assetBundle == null)
            {
                // A failed load drops the entry, so the next request for this clothing starts a
                // fresh download.
                this.loadedAssetBundles.Remove(clothing);
                yield break;
            }

            clothingAssetBundle.AssetBundle = assetBundle;

            onLoad(clothingAssetBundle.AssetBundle);
        }

        /// <inheritdoc />
        public IEnumerator LoadClothingThumbnail(Clothing clothing, Action<ClothingThumbnailData> onLoad, Action<Exception> onError)
        {
            if (clothing == null)
            {
                yield break;
            }

            Texture thumbnailTexture = null;

            // Check if thumbnail is already in cache
            WeakReference thumbnailReference;
            // The target is checked with Unity's null test, which also treats a destroyed texture
            // as missing.
            if (this.thumbnailCache.TryGetValue(clothing, out thumbnailReference))
            {
                thumbnailTexture = thumbnailReference.Target as Texture;
                if (thumbnailTexture == null)
                {
                    // Thumbnail was loaded before, but texture was disposed -> Clean up
                    this.RemoveThumbnailFromCache(clothing);
                }
            }

            // Load texture
            if (thumbnailTexture == null)
            {
                // Load asset bundle
                AssetBundle clothingAssetBundle = null;
                // Takes one bundle reference, which the thumbnail cache entry stored below then
                // owns until it is removed.
                yield return
                    this.LoadAssetBundle(clothing, assetBundle => clothingAssetBundle = assetBundle, onError);

                if (clothingAssetBundle == null)
                {
                    Debug.LogErrorFormat("Could not load asset bundle for '{0}'", clothing.Identifier);
                    yield break;
                }

                yield return ClothingAssetBundleUtils.TryGetAsset<Texture>(clothingAssetBundle,
                    clothing.MetaData.ThumbnailAssetName, texture => thumbnailTexture = texture);

                // The entry is stored even when the asset lookup gave null; the next sweep then
                // removes it and gives the reference back.
                this.thumbnailCache[clothing] = new WeakReference(thumbnailTexture);
            }

            onLoad?.Invoke(new ClothingThumbnailData
            {
                TextureSize = clothing.MetaData.ThumbnailTextureSize,
                Texture = thumbnailTexture
            });

            // The sweep runs after the callback, so the caller already holds the texture when
            // unused assets are unloaded.
            yield return this.CleanUpCaches();
        }

        /// <inheritdoc />
        public IEnumerator LoadGalleryImage(Clothing clothing, string galleryImageTextureName, Action<Texture> onLoad, Action<Exception> onError)
        {
            if (clothing == null)
            {
                yield break;
            }

            Texture galleryImageTexture = null;

            // Check if image is in cache
            var galleryImageKey = new ClothingGalleryImage(clothing, galleryImageTextureName);
            WeakReference textureReference;
            if (this.galleryImageCache.TryGetValue(galleryImageKey, out textureReference))
            {
                galleryImageTexture = textureReference.Target as Texture;
                if (galleryImageTexture == null)
                {
                    // Image was loaded before, but texture was disposed -> Clean up
                    this.RemoveGalleryImageFromCache(galleryImageKey);
                }
            }

            // Load texture
            if (galleryImageTexture == null)
            {
                // Load asset bundle
                AssetBundle clothingAssetBundle = null;
                yield return
                    this.LoadAssetBundle(clothing, assetBundle => clothingAssetBundle = assetBundle, onError);

                if (clothingAssetBundle == null)
                {
                    Debug.LogErrorFormat("Could not load asset bundle for '{0}'", clothing.Identifier);
                    yield break;
                }

                yield return ClothingAssetBundleUtils.TryGetAsset<Texture>(clothingAssetBundle,
                    galleryImageTextureName, texture => galleryImageTexture = texture);

                if (galleryImageTexture == null)
                {
                    Debug.LogWarningFormat("No gallery image '{0}' found for clothing '{1}'", galleryImageKey.TextureName,
                        galleryImageKey.Clothing.Identifier);
                }

                // A missing image is cached with a null target as well; the next sweep drops that
                // entry and releases the bundle reference taken above.
                this.galleryImageCache[galleryImageKey] = new WeakReference(galleryImageTexture);
            }

            onLoad?.Invoke(galleryImageTexture);

            yield return this.CleanUpCaches();
        }

        /// <inheritdoc />
        public void UnloadAssetBundle(Clothing clothing)
        {
            // Meant to be called once per reference taken through LoadAssetBundle. A clothing
            // without an entry is ignored.
            ClothingAssetBundle clothingAssetBundle;
            if (!this.loadedAssetBundles.TryGetValue(clothing, out clothingAssetBundle))
            {
                return;
            }

            clothingAssetBundle.RefCount--;

            if (clothingAssetBundle.RefCount > 0)
            {
                this.LogFormat("Asset bundle for clothing '{0}' still in use (ref count: {1})", clothing.Identifier, clothingAssetBundle.RefCount);
                return;
            }

            // Reached only when the last holder gives its reference back; after two loads of the
            // same clothing, two calls are needed.
            this.LogFormat("Unloading asset bundle for clothing '{0}'", clothing.Identifier);

            // Unload bundle and all loaded objects
            clothingAssetBundle.AssetBundle.Unload(true);
            // Once the entry is gone, a later request downloads the bundle again.
            this.loadedAssetBundles.Remove(clothing);
        }

        private IEnumerator CleanUpCaches()
        {
            Debug.Log("Clean up caches of asset bundle service");
            // Unused assets are unloaded first and then a collection is forced. This lets weak
            // references to textures that nothing else holds lose their targets before the sweeps
            // below check them.
            yield return Resources.UnloadUnusedAssets();
            GC.Collect();

            this.CleanUpThumbnailCache();
            this.CleanUpVisualizationCache();
            this.CleanUpGalleryImageCache();
        }

        private void CleanUpGalleryImageCache()
        {
            this.galleryImagesToRemoveFromCache.Clear();
            foreach (var cachePair in this.galleryImageCache)
            {
                var galleryImageKey = cachePair.Key;
                var textureReference = cachePair.Value;

                // Entries whose target was collected, or was stored as null, fail this type test
                // and are removed; each removal gives back one bundle reference.
                if (!(textureReference.Target is Texture))
                {
                    this.galleryImagesToRemoveFromCache.Add(galleryImageKey);
                }
            }
            foreach (var galleryImageKey in this.galleryImagesToRemoveFromCache)
            {
                this.RemoveGalleryImageFromCache(galleryImageKey);
            }
        }

        private void CleanUpThumbnailCache()
        {
            this.clothingsToRemoveFromCache.Clear();
            foreach (var thumbnailPair in this.thumbnailCache)
            {
                var clothing = thumbnailPair.Key;
                var textureReference = thumbnailPair.Value;

                var texture = textureReference.Target as Texture;
                // Unity's null test also catches a destroyed texture whose managed object is still
                // alive.
                if (texture == null)
                {
                    this.clothingsToRemoveFromCache.Add(clothing);
                }
            }
            foreach (var clothing in this.clothingsToRemoveFromCache)
            {
                this.RemoveThumbnailFromCache(clothing);
            }
        }

        private void CleanUpVisualizationCache()
        {
            this.clothingsToRemoveFromCache.Clear();
            foreach (var visualizationPair in this.visualizationCache)
            {
                var clothing = visualizationPair.Key;
                var visualizationReference = visualizationPair.Value;

                // The type test is false for collected targets, so those entries and their bundle
                // references are released.
                if (!(visualizationReference.Target is ClothingVisualization))
                {
                    this.clothingsToRemoveFromCache.Add(clothing);
                }
            }
            foreach (var clothing in this.clothingsToRemoveFromCache)
            {
                this.RemoveVisualizationFromCache(clothing);
            }
        }

        private IEnumerator LoadClothingVisualizationCoroutine(Clothing clothing, Action<ClothingVisualization> onLoad, Action<Exception> onError)
        {
            // Try to use value from cache
            WeakReference visualizationReference;
            // A live cached visualization is handed back without taking another bundle reference.
            if (this.visualizationCache.TryGetValue(clothing, out visualizationReference))
            {
                var clothingVisualization = visualizationReference.Target as ClothingVisualization;
                if (clothingVisualization != null)
                {
                    onLoad?.Invoke(clothingVisualization);
                    yield break;
                }
                else
                {
                    // Clothing visualization was disposed -> Remove from cache
                    this.RemoveVisualizationFromCache(clothing);
                }
            }

            // Need to load visualization
            {
                // Load asset bundle
                AssetBundle clothingAssetBundle = null;
                // Takes the bundle reference that the cache entry will own. Every exit below that
                // does not cache a new result gives it back through UnloadAssetBundle.
                yield return this.LoadAssetBundle(clothing, assetBundle => { clothingAssetBundle = assetBundle; }, onError);

                if (clothingAssetBundle == null)
                {
                    this.UnloadAssetBundle(clothing);
                    yield break;
                }

                // The first part that is not a back part; its texture becomes the texture of the
                // visualization.
                var mainPart = clothing.Parts.FirstOrDefault(part => !part.IsBack);
                var clothingVisualization = new ClothingVisualization();

                TextAsset contourDataAsset = null;
                // The clothing-wide contour is optional and is used for any part that lacks its
                // own contour.
                if (clothing.MetaData.ContourDataAssetName != null)
                {
                    yield return
                        ClothingAssetBundleUtils.TryGetAsset<TextAsset>(clothingAssetBundle,
                            clothing.MetaData.ContourDataAssetName, asset => contourDataAsset = asset);
                }

                if (mainPart != null)
                {
                    clothingVisualization.Texture = null;
                    yield return ClothingAssetBundleUtils.TryGetAsset<Texture>(clothingAssetBundle, mainPart.TextureAssetName, asset => { clothingVisualization.Texture = asset; });
                }

                foreach (var part in clothing.Parts)
                {
                    TextAsset partContourDataAsset = null;
                    if (part.MetaData.ContourDataAssetName != null)
                    {
                        yield return
                            ClothingAssetBundleUtils.TryGetAsset<TextAsset>(clothingAssetBundle,
                                part.MetaData.ContourDataAssetName, asset => { partContourDataAsset = asset; });
                    }

                    if (partContourDataAsset == null && contourDataAsset == null)
                    {
                        // No contour at all: the bundle reference is given back and the load fails.
                        this.UnloadAssetBundle(clothing);
                        onError?.Invoke(new Exception(string.Format("No contour for part '{0}' of clothing '{1}'", part.Name, clothing.Identifier)));
                        yield break;
                    }

                    // The base part supplies only the contour and the transition; no visualization
                    // part is created for it.
                    if (part.IsBase)
                    {
                        // A part without its own contour falls back to the clothing-wide contour.
                        clothingVisualization.Contour = partContourDataAsset != null
                            ? ContourUtils.LoadContourFromFile(partContourDataAsset.text)
                            : ContourUtils.ConvertFromOldContourData(contourDataAsset.bytes);

                        // The transition indices name points of this contour: the start is the left one.
                        var transition = clothing.MetaData.Transition;
                        if (transition != null && transition.IsSet)
                        {
                            // Indices count over the points of all cycles in order: with cycles of
                            // 10 and 5 points, index 12 is the third point of the second cycle.
                            var contourPoints = clothingVisualization.Contour.Cycles.SelectMany(cycle => cycle.Points).ToList();
                            clothingVisualization.Transition = new ClothingTransition
                            {
                                TransitionPointLeft = contourPoints[transition.StartContourPointIndex].Vertex,
                                TransitionPointRight = contourPoints[transition.EndContourPointIndex].Vertex
                            };
                        }

                        continue;
                    }

                    Texture partTexture = null;
                    yield return
                        ClothingAssetBundleUtils.TryGetAsset<Texture>(clothingAssetBundle, part.TextureAssetName,
                            asset => { partTexture = asset; });

                    // Every non-base part gets its own contour, falling back to the clothing-wide
                    // one as the base part does, plus its texture and back flag.
                    var visualizationPart = new ClothingVisualizationPart
                    {
                        Name = part.Name,
                        Contour =
                            partContourDataAsset != null
                                ? ContourUtils.LoadContourFromFile(partContourDataAsset.text)
                                : ContourUtils.ConvertFromOldContourData(contourDataAsset.bytes),
                        Texture = partTexture,
                        IsBack = part.IsBack
                    };

                    // x and y carry width and height for _Size, and minimum and maximum thickness
                    // for _Curl; z and w stay zero. A key is set only when the metadata has that
                    // value.
                    var visualizationPostProcessingData = new Dictionary<string, Vector4>();
                    if (part.MetaData.Size != null)
                    {
                        visualizationPostProcessingData["_Size"] =
                            new Vector4(part.MetaData.Size.Width, part.MetaData.Size.Height, 0, 0);
                    }
                    if (part.MetaData.Thickness != null)
                    {
                        visualizationPostProcessingData["_Curl"] =
                            new Vector4(part.MetaData.Thickness.Min, part.MetaData.Thickness.Max, 0, 0);
                    }
                    visualizationPart.DataBlock.SetAll(visualizationPostProcessingData);

                    // Union appends the new part while dropping any item equal to one already in
                    // the list.
                    clothingVisualization.Parts = clothingVisualization.Parts.Union(new[]
                    {
                        visualizationPart
                    }).ToList();

                    // When the main part is not the base part, its texture replaces the one loaded
                    // earlier from the same asset name.
                    if (mainPart.Name == part.Name)
                    {
                        clothingVisualization.Texture = visualizationPart.Texture;
                    }
                }

                clothingVisualization.LightingAnchor = clothing.MetaData.LightingAnchor;

                // A load of the same clothing that finished first keeps its entry and bundle
                // reference: this one gives its reference back and delivers that visualization.
                if (this.visualizationCache.TryGetValue(clothing, out visualizationReference))
                {
                    // A live visualization from the earlier load wins. A dead one is removed,
                    // which releases that load's reference, before this result takes its place.
                    var loadedVisualization = visualizationReference.Target as ClothingVisualization;
                    if (loadedVisualization != null)
                    {
                        this.UnloadAssetBundle(clothing);
                        onLoad?.Invoke(loadedVisualization);
                        yield break;
                    }
                    this.RemoveVisualizationFromCache(clothing);
                }

                // Add to cache
                this.visualizationCache[clothing] = new WeakReference(clothingVisualization);
                onLoad?.Invoke(clothingVisualization);
            }
        }

        private void LogFormat(string format, params object[] args)
        {
            Debug.LogFormat(format, args);
        }

        /// <summary>
        /// Each of these removal helpers also gives back the bundle reference owned by the removed
        /// entry.
        /// </summary>
        private void RemoveGalleryImageFromCache(ClothingGalleryImage galleryImageKey)
        {
            this.LogFormat("Removing clothing gallery image '{0}' for '{1}' from cache", galleryImageKey.TextureName, galleryImageKey.Clothing.Identifier);

            this.UnloadAssetBundle(galleryImageKey.Clothing);
            this.galleryImageCache.Remove(galleryImageKey);
        }

        private void RemoveThumbnailFromCache(Clothing clothing)
        {
            this.LogFormat("Removing clothing thumbnail for '{0}' from cache", clothing.Identifier);

            this.UnloadAssetBundle(clothing);
            this.thumbnailCache.Remove(clothing);
        }

        private void RemoveVisualizationFromCache(Clothing clothing)
        {
            this.LogFormat("Removing clothing visualization for '{0}' from cache", clothing.Identifier);

            this.UnloadAssetBundle(clothing);
            this.visualizationCache.Remove(clothing);
        }

        /// <summary>
        /// Dictionary key for gallery images; value equality on clothing and texture name keeps
        /// equal pairs on a single entry.
        /// </summary>
        private struct ClothingGalleryImage
        {
            public readonly Clothing Clothing;
            public readonly string TextureName;

            public ClothingGalleryImage(Clothing clothing, string textureName)
            {
                this.Clothing = clothing;
                this.TextureName = textureName;
            }

            public bool Equals(ClothingGalleryImage other)
            {
                return object.Equals(this.Clothing, other.Clothing) && string.Equals(this.TextureName, other.TextureName);
            }

            public override bool Equals(object obj)
            {
                if (object.ReferenceEquals(null, obj))
                {
                    return false;
                }
                return obj is ClothingGalleryImage && this.Equals((ClothingGalleryImage)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines both hashes with the multiplier 397 and XOR. A null field counts as
                    // 0, and unchecked lets the product wrap on overflow.
                    return ((this.Clothing != null ? this.Clothing.GetHashCode() : 0) * 397) ^ (this.TextureName != null ? this.TextureName.GetHashCode() : 0);
                }
            }
        }

        /// <summary>
        /// Shared bookkeeping per clothing: the bundle, whether its load attempt has finished, and
        /// how many holders took a reference.
        /// </summary>
        private class ClothingAssetBundle
        {
            public AssetBundle AssetBundle;

            public bool IsLoaded;

            public int RefCount;
        }
    }
}
