/*
 * Removes the layer that shows a given clothing from a look, matched by reference, and announces
 * the removal.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using System.Linq;
    using Belterex.Catalog.Core.Clothings.Contexts;
    using Belterex.Catalog.Core.Looks.Contexts;
    using Belterex.Catalog.Core.Looks.Signals;
    using strange.extensions.command.impl;

    public class RemoveLookLayerCommand : Command
    {
        [Inject]
        public ClothingContext Clothing { get; set; }

        [Inject]
        public LookContext Look { get; set; }

        [Inject]
        public LookLayerRemovedSignal LookLayerRemovedSignal { get; set; }

        public override void Execute()
        {
            // If no layer matches, nothing changes and no signal fires.
            var layerContext = Look.Layers.FirstOrDefault(existingLookLayer => existingLookLayer.Clothing == Clothing);
            if (layerContext == null)
            {
                return;
            }

            var index = Look.Layers.IndexOf(layerContext);
            // The next layer takes over the removed layer's parent: if C's parent was B and B's
            // was A, removing B leaves C under A.
            if (index < Look.Layers.Count - 1)
            {
                Look.Layers[index + 1].ParentLayer = layerContext.ParentLayer;
            }

            Look.Layers.Remove(layerContext);
            LookLayerRemovedSignal.Dispatch(Look, layerContext);
        }
    }
}
