/*
 * Binds the four tuck signals and the model as cross-context singletons, so every context injects
 * the same instances and shares one state. Only the toggle and set-availability signals start
 * commands; the two changed signals are dispatched by those commands for listeners.
 */
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using Belterex.Catalog.Core.Tuck.Commands;
using Belterex.Catalog.Core.Tuck.Events;
using Belterex.Catalog.Core.Tuck.Models;

namespace Belterex.Catalog.Core.Tuck.Configs
{
    public class TuckModule : StrangeModule
    {
        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ToggleTuckSignal>().CrossContext().ToSingleton();
            injectionBinder.Bind<TuckStateChangedSignal>().CrossContext().ToSingleton();
            injectionBinder.Bind<SetTuckAvailabilitySignal>().CrossContext().ToSingleton();
            injectionBinder.Bind<TuckAvailabilityChangedSignal>().CrossContext().ToSingleton();

            injectionBinder.Bind<TuckModel>().CrossContext().ToSingleton();
        }

        public override void MapBindings(ICommandBinder commandBinder)
        {
            // Each dispatch of the toggle signal runs a new ToggleTuckCommand.
            commandBinder.Bind<ToggleTuckSignal>().To<ToggleTuckCommand>();
            commandBinder.Bind<SetTuckAvailabilitySignal>().To<SetTuckAvailabilityCommand>();
        }
    }
}
