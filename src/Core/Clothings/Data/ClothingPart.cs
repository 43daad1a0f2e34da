using System;
using Slash.Math.Algebra.Vectors;
using Belterex.Catalog.Data;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.Clothings.Data
{
    [Serializable]
    public class ClothingPart
    {
        public ClothingContour Contour;

        public bool IsBack;

        /// <summary>
        /// The base part only supplies the clothing's overall contour and is not shown.
        /// </summary>
        public bool IsBase;

        /// <summary>
        /// Excluded from serialization, so it is null after deserializing.
        /// </summary>
        [NonSerialized]
        public ClothingPartMetaData MetaData;

        public string Name;

        public Vector2F Offset;

        /// <summary>
        /// Defaults to unit scale so an unset scale leaves the part unscaled.
        /// </summary>
        public Vector2F Scale = Vector2F.One;

        public string TextureAssetName;
    }
}
