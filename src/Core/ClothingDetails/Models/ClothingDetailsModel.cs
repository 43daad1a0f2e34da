/*
 * Shared state of the details view: the shown clothing and the index of its selected gallery
 * image, which GalleryImage resolves to an image.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.ClothingDetails.Models
{
    public class ClothingDetailsModel 
    {
        // Properties

        public ClothingContext Clothing { get; set; }
        public int GalleryImageIndex { get; set; }

        public ClothingGalleryImageContext GalleryImage
        {
            get
            {
                if (this.Clothing == null || this.Clothing.Gallery == null) {
                    return null;
                }

                // An out-of-range index yields null instead of throwing; e.g. index 3 with 3
                // images returns null.
                if (this.GalleryImageIndex < 0 || this.GalleryImageIndex >= this.Clothing.Gallery.Images.Count) {
                    return null;
                }

                return this.Clothing.Gallery.Images[this.GalleryImageIndex];
            }
        }

        // Constructors

        public ClothingDetailsModel ()
        {
        }
    }
}
