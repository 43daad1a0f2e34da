/*
 * Serializable record of one clothing's catalog details, asset names, placement and parts, held in
 * public fields. Scale defaults to one, Stretchability to 50 and Version to 1. Parts starts as an
 * empty list while GalleryImages and the other reference fields start null. Warning 618 about
 * obsolete members is silenced for the file.
 */
using System;
using System.Collections.Generic;
using Slash.Math.Algebra.Vectors;

#pragma warning disable 618
namespace Belterex.Catalog.Data
{
    [Serializable]
    public class ClothingMetaData
    {
        #region Fields

        public bool AllowSleeves;

        public ClothingAnchors Anchors;

        public string ArticleNumber;

        public string AssetBundleName;

        public string Category;

        public Color Color;

        public string ContourDataAssetName;

        public string Description;

        public List<ClothingGalleryImageData> GalleryImages;

        public bool IsIgnored;

        public Vector2F LightingAnchor;

        public string MainClothing;

        public string Material;

        public string Name;

        public Vector2F Offset;

        public List<ClothingPartMetaData> Parts;

        public float Price;

        public Vector2F Scale = Vector2F.One;

        public int Stretchability = 50;

        public string TextureAssetName;

        public string ThumbnailAssetName;

        public Vector2I ThumbnailTextureSize;

        public ClothingTransitionData Transition;

        public string Url;

        public uint Version = 1;

        #endregion

        #region Constructors and Destructors

        public ClothingMetaData()
        {
            // Parts is the one list created here, so parts can be added without a null check.
            this.Parts = new List<ClothingPartMetaData>();
        }

        #endregion
    }
}
#pragma warning restore 618
