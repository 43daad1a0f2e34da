/*
 * Loads the visualization of one look layer and fills the layer from it. The layer is flagged as
 * loading and the visualization service is asked for the clothing's config. On success, the layer
 * takes the contour, the transition and one part context per visualization part, then the caller's
 * callback and LookLayerLoadedSignal run. On failure, the layer is flagged as failed and the
 * exception goes to the caller.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using System;
    using System.Linq;
    using UnityEngine;
    using Belterex.Catalog.Core.Clothings.Models;
    using Belterex.Catalog.Core.Clothings.Services;
    using Belterex.Catalog.Core.Looks.Contexts;
    using Belterex.Catalog.Core.Looks.Signals;
    using strange.extensions.command.impl;

    public class LoadLookLayerCommand : Command
    {
        [Inject]
        public IClothingVisualizationService ClothingVisualizationService { get; set; }

        [Inject]
        public LookLayerLoadedSignal LookLayerLoadedSignal { get; set; }

        [Inject]
        public LoadLookLayerParams Params { get; set; }

        public override void Execute()
        {
            LoadLookLayer(Params.LookLayer, Params.OnSuccess, Params.OnError);
        }

        private void LoadLookLayer(LookLayerContext layer, Action onSuccess, Action<Exception> onError)
        {
            layer.IsLoading = true;
            // The failed flag is reset at the start of every load, so a layer that failed before
            // starts clean.
            layer.HasLoadingFailed = false;

            ClothingVisualizationService.LoadClothingVisualization(
                layer.Clothing.Config,
                visualization => { OnClothingVisualizationLoaded(layer, visualization, onSuccess); },
                exception =>
                {
                    layer.HasLoadingFailed = true;
                    layer.IsLoading = false;

                    onError?.Invoke(exception);
                });
        }

        private void OnClothingVisualizationLoaded(LookLayerContext layer,
                                                   ClothingVisualization clothingVisualization,
                                                   Action onSuccess)
        {
            layer.ClothingVisualization = clothingVisualization;

            layer.Contour = clothingVisualization.Contour;
            // ContourTorso starts as the whole contour and is replaced below when a non-back part
            // can serve instead.
            layer.ContourTorso = clothingVisualization.Contour;
            layer.Transition = clothingVisualization.Transition;

            // Parts are cleared first so that loading a layer again does not keep the parts of an
            // earlier load.
            layer.Parts.Clear();
            foreach (var part in clothingVisualization.Parts)
            {
                // A part without its own texture falls back to the visualization's shared texture.
                // The warning below is logged only when both are missing.
                var texture = !part.Texture ? clothingVisualization.Texture : part.Texture;

                if (texture == null)
                {
                    Debug.LogWarningFormat("No texture available for layer part {0} of clothing {1}",
                                           part.Name, layer.Clothing.Identifier);
                }

                // Back parts get the negated layer index as their sorting order: layer 3 puts
                // front parts at 3 and back parts at -3.
                LookLayerPartContext clothingPart = new LookLayerPartContext
                {
                    Texture = texture,
                    InitialContour = part.Contour,
                    SortingOrder = !part.IsBack
                        ? layer.Index
                        : layer.Index * -1
                };

                layer.Parts.Add(clothingPart);
            }

            // Use the non back clothing part contour as baseline.
            if (layer.ContourTorso == null || clothingVisualization.Parts.Count > 1)
            {
                var backupPart = clothingVisualization.Parts.FirstOrDefault(part => !part.IsBack);
                if (backupPart != null)
                {
                    layer.ContourTorso = backupPart.Contour;
                }
            }

            layer.IsLoading = false;

            onSuccess?.Invoke();
            LookLayerLoadedSignal.Dispatch(layer);
        }
    }
}
