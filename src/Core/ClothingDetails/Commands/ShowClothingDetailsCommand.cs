/*
 * Makes a clothing the one shown in details: it stores the injected clothing in the shared model
 * and resets the gallery to the first image. It then dispatches the clothing-changed signal,
 * followed by the selected-image signal. Running again with the clothing already shown returns
 * early, so the gallery position is kept and no signal fires.
 */
using Belterex.Catalog.Core.ClothingDetails.Models;
using Belterex.Catalog.Core.ClothingDetails.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.ClothingDetails.Commands
{
    public class ShowClothingDetailsCommand : strange.extensions.command.impl.Command
    {
        // Signals

        [Inject]
        public ClothingDetailsClothingChangedSignal ClothingDetailsClothingChangedSignal { get; set; }

        [Inject]
        public SelectedClothingGalleryImageChangedSignal SelectedClothingGalleryImageChangedSignal { get; set; }

        // Models

        [Inject]
        public ClothingDetailsModel ClothingDetailsModel { get; set; }

        [Inject]
        public ClothingContext Parameter { get; set; }

        // Methods

        public override void Execute()
        {
            // Should show details for same clothing?
            if (ClothingDetailsModel.Clothing == Parameter) {
                return;
            }

            ClothingDetailsModel.Clothing = Parameter;
            ClothingDetailsModel.GalleryImageIndex = 0;
            this.ClothingDetailsClothingChangedSignal.Dispatch(ClothingDetailsModel.Clothing);
            // GalleryImage is null for a clothing without gallery images, and that null is what
            // gets dispatched.
            this.SelectedClothingGalleryImageChangedSignal.Dispatch(ClothingDetailsModel.GalleryImage);
        }
    }
}
