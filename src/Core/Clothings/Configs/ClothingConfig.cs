/*
 * Registers the clothing module with StrangeIoC: cross-context injection bindings for the context
 * service, the asset bundle service and the load and unload signals. It also adds command
 * bindings, so dispatching either signal runs the matching command.
 */
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.injector.api;
using Belterex.Catalog.Core.Clothings.Commands;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Clothings.Signals;

namespace Belterex.Catalog.Core.Clothings.Configs
{
    public class ClothingConfig : StrangeConfig
    {
        // Methods

        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ClothingContextService>().ToSingleton().CrossContext();

            // One instance backs both the concrete type and IClothingVisualizationService, so code
            // injecting either gets the same object.
            var service = new ClothingAssetBundleService();
            injectionBinder.Bind<ClothingAssetBundleService>().ToValue(service).CrossContext();
            injectionBinder.Bind<IClothingVisualizationService>().ToValue(service).CrossContext();

            injectionBinder.Bind<LoadClothingVisualizationSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnloadClothingVisualizationSignal>().ToSingleton().CrossContext();
        }

        public override void MapBindings(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            commandBinder.Bind<LoadClothingVisualizationSignal>().To<LoadClothingVisualizationCommand>();
            commandBinder.Bind<UnloadClothingVisualizationSignal>().To<UnloadClothingVisualizationCommand>();
        }
    }
}
