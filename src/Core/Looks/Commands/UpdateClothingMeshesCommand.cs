/*
 * Rebuilds the mesh of each part of a look layer from its initial contours. Each part contour is
 * stretched by the layer's stretch if it has one, clipped against the layer's cage, given UVs and
 * turned into a mesh. The cage used is whatever UpdateLayerCageCommand last stored on the layer. A
 * layer without a parent is not clipped by a cage.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using Belterex.Catalog.Core.ClothingCombination.Utils;
    using Belterex.Catalog.Core.ClothingStretch.Logic;
    using Belterex.Catalog.Core.Looks.Contexts;
    using Belterex.Catalog.Core.Looks.Data;
    using strange.extensions.command.impl;
    using Belterex.Catalog.Data.Contours;

    public class UpdateClothingMeshesCommand : Command
    {
        private const string SleevesIdentifier = "sleeves";

        [Inject]
        public LookLayerContext Layer { get; set; }

        public override void Execute()
        {
            UpdateClothingMeshes(Layer);
        }

        private void UpdateClothingMeshes(LookLayerContext layer)
        {
            var clothingContext = layer?.Clothing;
            if (clothingContext == null)
            {
                return;
            }

            var parts = clothingContext.Config.Parts;
            if (parts == null)
            {
                return;
            }

            var cage = layer.Cage;
            // A root layer gets no cage even when one is stored on it.
            if (layer.ParentLayer == null)
            {
                cage = null;
            }

            for (var partIndex = 0; partIndex < layer.Parts.Count; partIndex++)
            {
                var partContext = layer.Parts[partIndex];
                // Config parts are matched to layer parts by position, so both lists must have the
                // same order and at least as many config parts.
                var part = parts[partIndex];

                // Hide sleeve if not allowed by parent layer
                if (layer.ParentLayer != null
                    && !layer.ParentLayer.AllowSleeves
                    && part.Name == SleevesIdentifier)
                {
                    partContext.Mesh = null;
                    continue;
                }

                // Sleeve parts that stay visible are passed no cage, while all other parts get the
                // layer's cage.
                UpdateClothingPartMesh(partContext, partContext.InitialContour, layer.Stretch,
                                       part.Name == SleevesIdentifier ? null : cage);
            }
        }

        private static void UpdateClothingPartMesh(LookLayerPartContext clothingPart, ClothingContour contour,
                                                   ClothingStretch stretch, Cage cage)
        {
            if (stretch != null)
            {
                // Apply runs on a new ClothingContour built from the initial one, not on
                // InitialContour, which stays the source for each rebuild.
                clothingPart.StretchContour = new ClothingContour(contour);
                stretch.Apply(clothingPart.StretchContour);
            }
            else
            {
                clothingPart.StretchContour = contour;
            }

            clothingPart.CageContour = ContourClippingUtils.ComputeClipping(clothingPart.StretchContour, cage);
            ContourClippingUtils.MapUVs(clothingPart.CageContour, stretch);

            clothingPart.Mesh = ContourToMeshConversion.Instance.ConvertContourToMesh(clothingPart.CageContour);
        }
    }
}
