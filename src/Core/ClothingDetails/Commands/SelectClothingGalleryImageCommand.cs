/*
 * Selects a gallery image by looking up its position in the current clothing's gallery and storing
 * that index in the model. The index is -1 when no clothing is selected or the image is not in the
 * gallery.
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.ClothingDetails.Models;
using Belterex.Catalog.Core.ClothingDetails.Signals;

namespace Belterex.Catalog.Core.ClothingDetails.Commands
{
	public class SelectClothingGalleryImageCommand : Command
	{
		#region Injected

		[Inject]
		public ClothingGalleryImageContext Parameter { get; set; }

		[Inject]
		public ClothingDetailsModel ClothingDetailsModel { get; set; }

		[Inject]
		public SelectedClothingGalleryImageChangedSignal SelectedClothingGalleryImageChangedSignal { get; set; }
		
		#endregion
		
		#region Public methods
		
		public override void Execute()
		{
			int index = this.ClothingDetailsModel.Clothing != null
				? this.ClothingDetailsModel.Clothing.Gallery.Images.IndexOf(this.Parameter)
				: -1;
			// Re-selecting the current image, or moving from -1 to -1, changes nothing, and no
			// trigger or signal fires.
			if (index == this.ClothingDetailsModel.GalleryImageIndex)
			{
				return;
			}

			this.ClothingDetailsModel.GalleryImageIndex = index;
			
			ClothingGalleryImageContext galleryImage = this.ClothingDetailsModel.GalleryImage;
			if (galleryImage != null)
			{
				// The trigger runs only for a resolved image; the signal below is sent even when
				// the image is null.
				galleryImage.SelectedTrigger.Invoke();
			}
			
			this.SelectedClothingGalleryImageChangedSignal.Dispatch(galleryImage);
		}
		
		#endregion
	}
}
