/*
 * Moves to the next gallery image, wrapping around, by dispatching the select signal with that
 * image rather than changing the model directly.
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Core.ClothingDetails.Models;
using Belterex.Catalog.Core.ClothingDetails.Signals;

namespace Belterex.Catalog.Core.ClothingDetails.Commands
{
	public class SelectNextClothingGalleryImageCommand : Command
	{
		[Inject]
		public ClothingDetailsModel ClothingDetailsModel { get; set; }

		[Inject]
		public SelectClothingGalleryImageSignal SelectClothingGalleryImageSignal { get; set; }
		
		public override void Execute()
		{
			if (this.ClothingDetailsModel.Clothing == null || this.ClothingDetailsModel.Clothing.Gallery == null)
			{
				return;
			}
			
			var images = this.ClothingDetailsModel.Clothing.Gallery.Images;
			// With zero or one image there is nothing to step to.
			if (images.Count <= 1)
			{
				return;
			}

			int index = this.ClothingDetailsModel.GalleryImageIndex + 1;
			// From index 2 of 3 images, the next index is 3 and wraps to 0; from -1, meaning none
			// selected, it moves to 0.
			if (index >= images.Count)
			{
				index = 0;
			}
			this.SelectClothingGalleryImageSignal.Dispatch(images[index]);
		}
	}
}
