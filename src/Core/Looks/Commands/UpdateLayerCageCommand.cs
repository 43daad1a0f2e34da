/*
 * Computes the cage of a look layer from its contour and stores it on the layer. Without a
 * stretch, the cage found for the raw contour is cached in BaseCage and reused. With a stretch, a
 * new cage is found for the stretched contour on every run. When the parent has a cage, it is
 * intersected in, so a child's cage is limited by its parent's.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using Belterex.Catalog.Core.ClothingCombination.Clipping;
    using Belterex.Catalog.Core.ClothingCombination.Utils;
    using Belterex.Catalog.Core.Looks.Contexts;
    using Belterex.Catalog.Core.Looks.Data;
    using strange.extensions.command.impl;
    using Belterex.Catalog.Data.Contours;

    public class UpdateLayerCageCommand : Command
    {
        [Inject]
        public LookLayerContext Layer { get; set; }

        public override void Execute()
        {
            UpdateCage(Layer, Layer.Contour);
        }

        private void UpdateCage(LookLayerContext layer, ClothingContour clothingContour)
        {
            var clothingStretch = layer.Stretch;
            var parentLayer = layer.ParentLayer;

            Cage cage;

            if (clothingStretch == null)
            {
                if (layer.BaseCage == null)
                {
                    layer.BaseCage = CageUtils.FindCage(clothingContour, ClothingContourUtils.MaxPuppetPointValue);
                }

                cage = layer.BaseCage;
            }
            else
            {
                var stretchedContour = new ClothingContour(clothingContour);
                clothingStretch.Apply(stretchedContour);

                cage = CageUtils.FindCage(stretchedContour, ClothingContourUtils.MaxPuppetPointValue);
            }

            // This reads the parent's stored cage, so a parent must be updated before its children
            // for them to reflect its current cage.
            var parentCage = parentLayer?.Cage;

            if (parentCage != null)
            {
                cage = CageUtils.IntersectCages(cage, parentCage);
            }

            layer.Cage = cage;
        }
    }
}
