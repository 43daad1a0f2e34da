/*
 * Plain holder pairing a thumbnail texture with an integer size vector.
 */
using UnityEngine;
using Slash.Math.Algebra.Vectors;

namespace Belterex.Catalog.Core.Clothings.Data
{
    public class ClothingThumbnailData 
    {
        public Texture Texture;

        public Vector2I TextureSize;
    }
}
