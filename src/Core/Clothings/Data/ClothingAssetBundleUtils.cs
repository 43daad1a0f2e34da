/*
 * Coroutine helpers that fetch text and Unity asset bundles over the network and load typed assets
 * from bundles. A converter also turns clothing meta data into the serializable Clothing record.
 * The IEnumerator methods run only when driven by a coroutine runner and report results through
 * callbacks. The web-request ones dispose their request on both success and failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.Networking;
using Belterex.Catalog.Core.Clothings.Utils;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Data;

namespace Belterex.Catalog.Core.Clothings.Data
{
    public static class ClothingAssetBundleUtils
    {
        public static string GetPartContourDataAssetName(string partName)
        {
            return string.Format("{0}_contour", partName);
        }

        public static IEnumerator LoadTextData(string url, Action<string> onLoaded, Action<Exception> onError)
        {
            // Unlike LoadAssetBundle, neither callback is null-checked here, so both must be
            // supplied.
            if (string.IsNullOrEmpty(url)) {
                onError(new Exception("Url is empty"));
                yield break;
            }

            var webRequest = UnityWebRequest.Get(url);
            yield return webRequest.SendWebRequest();
            // Either flag ends the coroutine with onError only; onLoaded is not called.
            if (webRequest.isNetworkError || webRequest.isHttpError) {
                onError(new Exception(string.Format(
                        "Error loading clothing meta data from '{0}': {1}",
                        url,
                        webRequest.error)));
                webRequest.Dispose();
                yield break;
            }

            string text = webRequest.downloadHandler.text;
            webRequest.Dispose();
            onLoaded(text);
        }

        public static IEnumerator LoadAssetBundle(string assetBundleUrl, uint version, Action<AssetBundle> onLoaded, Action<Exception> onError)
        {
            if (string.IsNullOrEmpty(assetBundleUrl)) {
                if (onError != null) {
                    onError(new Exception("Asset bundle url is empty"));
                }

                yield break;
            }

            // Version 0 requests the bundle without Unity's version cache. A positive version uses
            // the cache with CRC 0, which skips the checksum check, so a bundle already cached at
            // that version is not downloaded again.
            var loadAssetBundleRequest = version <= 0
                    ? UnityWebRequestAssetBundle.GetAssetBundle(assetBundleUrl)
                    : UnityWebRequestAssetBundle.GetAssetBundle(assetBundleUrl, version, 0);
            yield return loadAssetBundleRequest.SendWebRequest();
            if (loadAssetBundleRequest.isNetworkError || loadAssetBundleRequest.isHttpError) {
                if (onError != null) {
                    onError(new WebException(string.Format(
                            "Error loading asset bundle from '{0}': {1}",
                            assetBundleUrl,
                            loadAssetBundleRequest.error)));
                }

                loadAssetBundleRequest.Dispose();
                yield break;
            }

            // downloadedBytes stays 0 when the bundle came from the cache, so only real downloads
            // are logged.
            if (loadAssetBundleRequest.downloadedBytes > 0) {
                Debug.LogFormat("Updated asset bundle '{0}' (downloaded {1} bytes)", assetBundleUrl, loadAssetBundleRequest.downloadedBytes);
            }

            // Content is taken before Dispose, which releases the download handler.
            var bundle = DownloadHandlerAssetBundle.GetContent(loadAssetBundleRequest);
            loadAssetBundleRequest.Dispose();
            onLoaded(bundle);
        }

        public static IEnumerator TryGetAsset<T>(AssetBundle assetBundle, string assetName, Action<T> onSuccess) where T : UnityEngine.Object
        {
            // An empty name ends with no callback and no log, just as an absent asset ends with no
            // callback.
            if (string.IsNullOrEmpty(assetName)) {
                yield break;
            }

            var loadAsset = assetBundle.LoadAssetAsync<T>(assetName);
            yield return loadAsset;
            // A missing name or an asset not of type T both give null here.
            if (loadAsset.asset == null) {
                Debug.LogWarningFormat("Asset '{0}' not found in asset bundle", assetName);
                yield break;
            }

            if (onSuccess != null) {
                onSuccess((T) loadAsset.asset);
            }
        }

        public static T TryGetAsset<T>(IEnumerable<UnityEngine.Object> assets, string assetName)
                where T : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(assetName)) {
                return null;
            }

            var requiredType = typeof(T);
            // Matches on exact name and on type, subclasses of T included, and skips null entries.
            // It returns the first hit or null, so the cast cannot fail.
            return (T) assets.FirstOrDefault(
                    asset => asset != null && asset.name == assetName && requiredType.IsInstanceOfType(asset)); 
        }

        // Statics

        public static void LoadClothing(ClothingMetaData clothingMetaData, Clothing clothing)
        {
            clothing.MetaData = clothingMetaData;
            // Identifier is taken from AssetBundleName rather than from a field of its own.
            clothing.Identifier = clothingMetaData.AssetBundleName;
            clothing.Category = clothingMetaData.Category;
            clothing.MainClothing = clothingMetaData.MainClothing;
            clothing.Color = UnityDataUtils.ToUnityColor(clothingMetaData.Color);
            clothing.Anchors = clothingMetaData.Anchors;

            // A fresh list means calling this twice on one Clothing does not duplicate parts.
            clothing.Parts = new List<ClothingPart>();
            clothing.Url = clothingMetaData.Url;

            foreach (var clothingPartMetaData in clothingMetaData.Parts) {
                var clothingPart = new ClothingPart
                {
                        Name = clothingPartMetaData.Name,
                        Offset = clothingPartMetaData.Offset,
                        Scale = clothingPartMetaData.Scale,
                        IsBack = clothingPartMetaData.IsBack,
                        IsBase = clothingPartMetaData.IsBase,
                        TextureAssetName = clothingPartMetaData.AssetName,
                        MetaData = clothingPartMetaData
                };

                if (clothingPartMetaData.ContourData != null) {
                    // Anchors is assigned above, so the contour origin is the puppet anchor plus
                    // the part offset; e.g. anchor (10, 20) with offset (2, -3) gives (12, 17).
                    clothingPart.Contour = ClothingContourUtils.ComputeContour(
                            clothing.Anchors.PuppetAnchor + clothingPart.Offset,
                            clothingPart.Scale,
                            clothingPartMetaData.ContourData);
                }

                clothing.Parts.Add(clothingPart);
            }
        }

        public static string GetClothingInfoFilename(string clothingIdentifier)
        {
            // e.g. identifier "shirt" gives "shirt.info".
            return string.Format("{0}.info", clothingIdentifier);
        }
    }
}
