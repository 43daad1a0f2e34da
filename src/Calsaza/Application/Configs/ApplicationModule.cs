/*
 * Wires the fullscreen feature into StrangeIoC: ApplicationEntryBridge loads this module by type,
 * its injection bindings register each fullscreen signal as a single shared instance, and its
 * command bindings run the matching command whenever a signal is dispatched.
 */
namespace Belterex.Catalog.Calsaza.Application.Configs
{
#region Using Directives

using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using Belterex.Catalog.Calsaza.Application.Commands;
using Belterex.Catalog.Calsaza.Application.Events;

#endregion

    public class ApplicationModule : StrangeModule
    {
    #region Constructors

        public ApplicationModule()
        {
        }

    #endregion

    #region Methods

        /// <summary>
        /// CrossContext lets other contexts inject these same signal instances, so a dispatch from
        /// any module reaches the command bindings below.
        /// </summary>
        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            // commands
            injectionBinder.Bind<EnableFullscreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ToggleFullscreenSignal>().ToSingleton().CrossContext();

            // events
            injectionBinder.Bind<FullscreenChangedSignal>().ToSingleton().CrossContext();
        }

        public override void MapBindings(ICommandBinder commandBinder)
        {
            commandBinder.Bind<EnableFullscreenSignal>().To<EnableFullscreenCommand>();
            commandBinder.Bind<ToggleFullscreenSignal>().To<ToggleFullscreenCommand>();
        }

    #endregion
    }
}
