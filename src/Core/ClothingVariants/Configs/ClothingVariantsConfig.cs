/*
 * Binds both variant signals as cross-context singletons, so every context shares one instance. It
 * also maps ChangeClothingVariantSignal to ChangeClothingVariantCommand, so each dispatch runs the
 * command with its ClothingContext payload injected.
 */
using Belterex.Catalog.Core.ClothingVariants.Commands;
using Belterex.Catalog.Core.ClothingVariants.Signals;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace Belterex.Catalog.Core.ClothingVariants.Configs
{
    public class ClothingVariantsConfig : StrangeConfig
    {
        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ChangeClothingVariantSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClothingVariantChangedSignal>().ToSingleton().CrossContext();
        }

        public override void MapBindings(ICommandBinder commandBinder)
        {
            commandBinder.Bind<ChangeClothingVariantSignal>().To<ChangeClothingVariantCommand>();
        }
    }
}
