/*
 * Serializable record of one clothing, filled from meta data by
 * ClothingAssetBundleUtils.LoadClothing. Category and MainClothing hold plain strings rather than
 * context references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belterex.Catalog.Data;
using Belterex.Catalog.Core.ClothingCombination.Data;
using Color = UnityEngine.Color;

namespace Belterex.Catalog.Core.Clothings.Data
{
    [Serializable]
    public class Clothing
    {
        public ClothingAnchors Anchors;

        public string AssetBundleUrl;

        public string Category;
        
        public Color Color;

        public string Identifier;

        public string MainClothing;

        public ClothingMetaData MetaData;

        public List<ClothingPart> Parts;

        public ClothingTransition Transition;

        public string Url;
    }
}
