/*
 * Handles a clothing unload request by asking Unity to free every asset no longer referenced, not
 * just this clothing's.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Clothings.Commands
{
    public class UnloadClothingVisualizationCommand : strange.extensions.command.impl.Command
    {
        // Properties

        [Inject]
        public ClothingContext Clothing { get; set; }

        // Methods

        public override void Execute()
        {
            UnityEngine.Resources.UnloadUnusedAssets();
        }
    }
}
