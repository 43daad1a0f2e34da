/*
 * Asks the visualization service to load the injected clothing's visualization from its config and
 * keeps the command alive until the service answers. On success it runs the optional injected
 * callback but does not pass the loaded visualization on. On failure it logs the error together
 * with the clothing identifier.
 */
using System;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Models;
using Belterex.Catalog.Core.Clothings.Services;

namespace Belterex.Catalog.Core.Clothings.Commands
{
    public class LoadClothingVisualizationCommand : strange.extensions.command.impl.Command
    {
        // Services

        [Inject]
        public IClothingVisualizationService ClothingVisualizationService { get; set; }

        // Properties

        [Inject]
        public ClothingContext Clothing { get; set; }

        [Inject]
        public Action Callback { get; set; }

        // Methods

        public override void Execute()
        {
            // Retain stops StrangeIoC from releasing the command when Execute returns; both
            // completion handlers call Release.
            Retain();

            this.ClothingVisualizationService.LoadClothingVisualization(
                    this.Clothing.Config,
                    (ClothingVisualization visualization) => {
                        Action callback = this.Callback;
                        if (callback != null) {
                            callback();
                        }

                        Release();
                    },
                    (System.Exception exception) => {
                        UnityEngine.Debug.LogErrorFormat("Could not load visualization for '{0}': {1}", this.Clothing.Identifier, exception);
                        Release();
                    });
        }
    }
}
