/*
 * A watermark image plus the pixel position of its centre in the shared image.
 */
using System;
using UnityEngine;

namespace Belterex.Catalog.Core.Sharing.Models {
    [Serializable]
    public class Watermark {
        public Vector2 Position;
        public Texture2D Texture;
    }
}
