/*
 * Data-bindable wrapper for a clothing's gallery images. Images starts as an empty collection
 * rather than null, though ClothingContext replaces it with one built from meta data.
 */
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Core.Clothings.Contexts
{
    public class ClothingGalleryContext : Context
    {
        // Properties

        public Collection<ClothingGalleryImageContext> Images
        {
            get { return this.imagesProperty.Value; }
            set { this.imagesProperty.Value = value; }
        }

        // Fields

        private readonly Property<Collection<ClothingGalleryImageContext>> imagesProperty =
            new Property<Collection<ClothingGalleryImageContext>>(new Collection<ClothingGalleryImageContext>());

    }
}
