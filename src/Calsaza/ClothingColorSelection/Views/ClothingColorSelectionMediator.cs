/*
 * Turns a chosen color variant into a ChangeClothingVariantSignal, skipping the clothing already
 * shown.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.ClothingVariants.Signals;

namespace Belterex.Catalog.Calsaza.ClothingColorSelection.Views
{
    public class ClothingColorSelectionMediator : DataContextMediator<ClothingColorSelectionView,
        ClothingColorSelectionContext>
    {
        [Inject]
        public ChangeClothingVariantSignal ChangeClothingVariantSignal { get; set; }

        protected override void RegisterContext(ClothingColorSelectionContext context)
        {
            base.RegisterContext(context);

            context.Select += this.OnSelectClothing;
        }

        protected override void UnregisterContext(ClothingColorSelectionContext context)
        {
            base.UnregisterContext(context);

            context.Select -= this.OnSelectClothing;
        }

        private void OnSelectClothing(ClothingContext clothing)
        {
            // Choosing the variant already set as Clothing dispatches nothing. This mediator never
            // updates Context.Clothing itself.
            if (this.Context.Clothing == clothing)
            {
                return;
            }

            this.ChangeClothingVariantSignal.Dispatch(clothing);
        }
    }
}
