/*
 * Connects looks to clothing details. While the bridge is initialized, it listens for clothings
 * being removed from a look. When the removed clothing is the one held by the details model, it
 * dispatches the signal that clears the details. Init adds this single listener and Deinit removes
 * it.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.ClothingDetails.Models;
using Belterex.Catalog.Core.ClothingDetails.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Signals;

namespace Belterex.Catalog.Calsaza.ClothingDetails.Configs
{
    public class ClothingDetailsLooksBridge : StrangeBridge
    {
        #region Public Properties

        [Inject]
        public ClearClothingDetailsSignal ClearClothingDetailsSignal { get; set; }

        [Inject]
        public ClothingDetailsModel ClothingDetailsModel { get; set; }

        [Inject]
        public ClothingRemovedSignal ClothingRemovedSignal { get; set; }

        #endregion

        #region Methods

        protected override void Deinit()
        {
            this.ClothingRemovedSignal.RemoveListener(this.OnClothingRemoved);
        }

        protected override void Init()
        {
            this.ClothingRemovedSignal.AddListener(this.OnClothingRemoved);
        }

        private void OnClothingRemoved(LookContext look, ClothingContext removedClothing)
        {
            // The look the clothing was removed from is ignored; only whether the removed clothing
            // matches the one in the details model matters.
            if (this.ClothingDetailsModel.Clothing == removedClothing)
            {
                this.ClearClothingDetailsSignal.Dispatch();
            }
        }

        #endregion
    }
}
