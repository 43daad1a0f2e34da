/*
 * Turns a metadata text asset into ClothingMetaData. It returns null for a missing asset.
 */
using Newtonsoft.Json;
using UnityEngine;
using Belterex.Catalog.Data;

namespace Belterex.Catalog.Core.Clothings.Utils
{
    public static class UnityMetaDataUtils
    {
        public static ClothingMetaData LoadMetaData(TextAsset metaDataAsset)
        {
            if (metaDataAsset == null)
            {
                return null;
            }

            // Bytes present but empty text means the content could not be decoded. The warning is
            // logged against the asset, and null is returned instead of parsing.
            if (metaDataAsset.bytes.Length > 0 && string.IsNullOrEmpty(metaDataAsset.text))
            {
                Debug.LogWarningFormat(metaDataAsset,
                    "Meta Data file has contents, but the encoding couldn't be resolved. Make sure the MetaData file is encoded UTF-8 if it contains special characters");
                return null;
            }

            return ClothingMetaDataSerialization.DeserializeMetaData(metaDataAsset.text);
        }
    }
}
