/*
 * Moves to the previous gallery image, wrapping around, by dispatching the select signal with that
 * image rather than changing the model directly.
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Core.ClothingDetails.Models;
using Belterex.Catalog.Core.ClothingDetails.Signals;

namespace Belterex.Catalog.Core.ClothingDetails.Commands
{
	public class SelectPrevClothingGalleryImageCommand : Command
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
			if (images.Count <= 1)
			{
				return;
			}

			int index = this.ClothingDetailsModel.GalleryImageIndex - 1;
			// From index 0 the result is -1 and wraps to the last image; from -1, meaning none
			// selected, -2 also wraps to the last.
			if (index < 0)
			{
				index = images.Count - 1;
			}
			this.SelectClothingGalleryImageSignal.Dispatch(images[index]);
		}
	}
}
