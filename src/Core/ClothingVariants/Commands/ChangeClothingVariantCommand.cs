/*
 * Strange command that swaps the injected clothing variant into the editing look. It finds the
 * clothing sharing the variant's main clothing, replaces it in the look's clothings and layers,
 * and then dispatches the layer-replaced and variant-changed signals in that order.
 */
using System.Linq;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Contexts;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.ClothingVariants.Signals;
using Belterex.Catalog.Core.Tuck.Models;
using strange.extensions.command.impl;
using UnityEngine;

namespace Belterex.Catalog.Core.ClothingVariants.Commands
{
    /// <summary>
    /// Command to replace a clothing item with a variant.
    /// Accepts a <see cref="ClothingContext"/> which is the new variant to replace with.
    /// </summary>
    public class ChangeClothingVariantCommand : Command
    {
        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public ClothingContext ClothingVariant { get; set; }

        [Inject]
        public ClothingVariantChangedSignal ClothingVariantChangedSignal { get; set; }

        [Inject]
        public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

        [Inject]
        public LookLayerReplacedSignal LookLayerReplacedSignal { get; set; }

        [Inject]
        public TuckModel TuckModel { get; set; }

        public override void Execute()
        {
            LookContext look = this.ClothingSelectionService.Look;
            if (look == null)
            {
                return;
            }

            // A clothing without MainClothing is treated as its own main clothing.
            ClothingContext mainClothing = this.ClothingVariant.MainClothing ?? this.ClothingVariant;

            // Search any variant of the new clothing main clothing:
            ClothingContext currentClothingVariant = look.Clothings.FirstOrDefault(clothing => clothing.MainClothing == mainClothing || clothing == mainClothing);
            if (currentClothingVariant == null)
            {
                Debug.LogWarningFormat("No clothing variant in look to replace with for clothing '{0}'", this.ClothingVariant.Name);
                return;
            }

            // Already worn: no change and no signals.
            if (currentClothingVariant == this.ClothingVariant)
            {
                return;
            }

            // A saved look is never changed in place; an unsaved copy becomes the editing look first.
            if (look.IsSaved)
            {
                // The new look becomes the service's look and is announced before it is modified.
                this.ClothingSelectionService.Look = look = new LookContext(look.Clothings, this.TuckModel.IsTuckEnabled);
                this.EditingLookChangedSignal.Dispatch(look);
            }

            // Replace clothing in list:
            int clothingIndex = look.Clothings.IndexOf(currentClothingVariant);
            // Replacing at the same index keeps the clothing order.
            look.Clothings[clothingIndex] = this.ClothingVariant;

            // Replace layer:
            LookLayerContext oldLayer = look.Layers.FirstOrDefault(layer => layer.Clothing == currentClothingVariant);
            // Returning here leaves the Clothings entry already replaced and sends no signals.
            if (oldLayer == null)
            {
                Debug.LogError("No layer found for old clothing");
                return;
            }

            int clothingLayerIndex = look.Layers.IndexOf(oldLayer);
            // The new layer keeps the old layer's Index and ParentLayer.
            LookLayerContext newLayer = new LookLayerContext(this.ClothingVariant, oldLayer.Index) { ParentLayer = oldLayer.ParentLayer };
            look.Layers[clothingLayerIndex] = newLayer;
            // The following layer is re-parented to the new layer; the last layer has no follower.
            if (clothingLayerIndex < look.Layers.Count - 1)
            {
                look.Layers[clothingLayerIndex + 1].ParentLayer = look.Layers[clothingLayerIndex];
            }

            this.LookLayerReplacedSignal.Dispatch(look, newLayer);
            this.ClothingVariantChangedSignal.Dispatch(
                new ClothingVariantChangedData() { PreviousClothingVariant = currentClothingVariant, CurrentClothingVariant = this.ClothingVariant });
        }
    }
}
