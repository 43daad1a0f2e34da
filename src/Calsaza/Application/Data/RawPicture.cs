/*
 * Holds a texture together with a width-to-height ratio fixed at construction.
 */
namespace Belterex.Catalog.Calsaza.Application.Data
{
#region Using Directives

using System;
using Slash.Math.Algebra.Vectors;
using UnityEngine;

#endregion

    [Serializable]
    public class RawPicture
    {
    #region Constructors

        /// <summary>
        /// The ratio comes from originalTextureSize when its Y is positive, else from the texture's
        /// own size, else 1; multiplying by 1f forces float division, so 1920 by 1080 gives about
        /// 1.78 rather than 1.
        /// </summary>
        public RawPicture(Texture texture, Vector2I originalTextureSize)
        {
            this.Texture = texture;
            if (originalTextureSize.Y > 0)
            {
                this.AspectRatio = originalTextureSize.X * 1f / originalTextureSize.Y;
            }
            else if (texture != null && texture.height > 0)
            {
                this.AspectRatio = texture.width * 1f / texture.height;
            }
            else
            {
                this.AspectRatio = 1f;
            }
        }

    #endregion

    #region Properties

        public float AspectRatio { get; private set; }
        public Texture Texture { get; private set; }

    #endregion
    }
}
