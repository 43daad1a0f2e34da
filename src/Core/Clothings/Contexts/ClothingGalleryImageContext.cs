/*
 * Bindable state of one gallery image: the asset name and aspect ratio are copied from image data
 * at construction, a texture is filled in later, and a trigger handles selection.
 */
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using Belterex.Catalog.Data;

namespace Belterex.Catalog.Core.Clothings.Contexts
{
    public class ClothingGalleryImageContext : Context
    {
        // Properties

        public float AspectRatio { get; set; }

        public string AssetName { get; private set; }

        public DataTrigger SelectedTrigger
        {
            get { return this.selectedTrigger; }
        }

        public Texture Texture
        {
            get { return this.textureProperty.Value; }
            set { this.textureProperty.Value = value; }
        }

        // Fields

        private readonly Property<Texture> textureProperty =
            new Property<Texture>();

        /// <summary>
        /// Readonly, so the same trigger instance is exposed for the context's whole lifetime.
        /// </summary>
        private readonly DataTrigger selectedTrigger = new DataTrigger();

        // Constructors

        public ClothingGalleryImageContext(ClothingGalleryImageData galleryImageData)
        {
            this.AssetName = galleryImageData.AssetName;

            float aspectRatio = 0;
            // A zero or negative height leaves the ratio at 0 instead of dividing by it; e.g. 800
            // by 600 gives about 1.333.
            if (galleryImageData.TextureSize.Y > 0) {
                aspectRatio = ((galleryImageData.TextureSize.X * 1f) / galleryImageData.TextureSize.Y);
            }
            this.AspectRatio = aspectRatio;
        }
    }
}
