/*
 * Keeps the details model in step with variant switches. Between Init and Deinit it listens for
 * variant changes. When the previous variant is the clothing shown, it swaps in the new variant
 * and re-sends the clothing and gallery-image signals.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.ClothingDetails.Models;
using Belterex.Catalog.Core.ClothingDetails.Signals;
using Belterex.Catalog.Core.ClothingVariants.Signals;

namespace Belterex.Catalog.Core.ClothingDetails.Bridges
{
	public class ClothingDetailsVariantsBridge : StrangeBridge
	{
		#region Injected

		[Inject]
		public ClothingDetailsModel ClothingDetailsModel { get; set; }
		
		[Inject]
		public ClothingVariantChangedSignal ClothingVariantChangedSignal { get; set; }
		
		[Inject]
		public ClothingDetailsClothingChangedSignal ClothingDetailsClothingChangedSignal { get; set; }
		
		[Inject]
		public SelectedClothingGalleryImageChangedSignal SelectedClothingGalleryImageChangedSignal { get; set; }

		#endregion
		
		#region Protected methods

		protected override void Deinit()
		{
			this.ClothingVariantChangedSignal.RemoveListener(this.OnClothingVariantChanged);
		}

		protected override void Init()
		{
			this.ClothingVariantChangedSignal.AddListener(this.OnClothingVariantChanged);
		}

		#endregion

		#region Private methods

		private void OnClothingVariantChanged(ClothingVariantChangedData data)
		{
			// Changes to clothings other than the one shown are ignored.
			if (this.ClothingDetailsModel.Clothing != data.PreviousClothingVariant)
			{
				return;
			}
			
			this.ClothingDetailsModel.Clothing = data.CurrentClothingVariant;
			this.ClothingDetailsClothingChangedSignal.Dispatch(this.ClothingDetailsModel.Clothing);
			// GalleryImageIndex is left unchanged, so this sends whatever GalleryImage the model
			// yields for the new variant at the old index.
			this.SelectedClothingGalleryImageChangedSignal.Dispatch(this.ClothingDetailsModel.GalleryImage);
		}

		#endregion
	}
}
