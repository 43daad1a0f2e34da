/*
 * Holds the settings of one clothing part. Scale starts at (1,1) rather than zero, and ContourData
 * is marked non-serialized; the configuration loader fills it and gives every loaded part one.
 */
using System;

using Slash.Math.Algebra.Vectors;

namespace Belterex.Catalog.Data
{
    [Serializable]
    public class ClothingPartMetaData
    {
        #region Fields

        public string AssetName;

        public string ContourDataAssetName;

        [NonSerialized]
        public Contours.ClothingContourData ContourData;

        public bool IsBack;

        public bool IsBase;

        public string Name;

        public ClothingPartSize Size;

        public ClothingPartThickness Thickness;

        public Slash.Math.Algebra.Vectors.Vector2F Offset;

        public bool UseMainTexture;
        public Slash.Math.Algebra.Vectors.Vector2F Scale = Vector2F.One;

        #endregion
    }
}
