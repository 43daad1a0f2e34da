/*
 * Clears the selected clothing and sets the gallery index to -1, which stands for no image. It
 * then announces both changes with the now-empty values. When nothing is selected, it returns
 * early, so repeated clears send no signals.
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Core.ClothingDetails.Models;
using Belterex.Catalog.Core.ClothingDetails.Signals;

namespace Belterex.Catalog.Core.ClothingDetails.Commands
{
	public class ClearClothingDetailsCommand : Command
	{
		[Inject]
		public ClothingDetailsClothingChangedSignal ClothingDetailsClothingChangedSignal { get; set; }

		[Inject]
		public SelectedClothingGalleryImageChangedSignal SelectedClothingGalleryImageChangedSignal { get; set; }

		[Inject]
		public ClothingDetailsModel ClothingDetailsModel { get; set; }

		public override void Execute()
		{
			if (this.ClothingDetailsModel.Clothing == null)
			{
				return;
			}

			this.ClothingDetailsModel.Clothing = null;
			this.ClothingDetailsModel.GalleryImageIndex = -1;

			this.ClothingDetailsClothingChangedSignal.Dispatch(this.ClothingDetailsModel.Clothing);
			this.SelectedClothingGalleryImageChangedSignal.Dispatch(this.ClothingDetailsModel.GalleryImage);
		}
	}
}
