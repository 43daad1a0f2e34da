/*
 * Registers OpenUrlSignal as a single instance shared across contexts, so any context can dispatch
 * it. Each dispatch runs OpenUrlCommand with the signal's string.
 */
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using Belterex.Catalog.Core.Network.Commands;
using Belterex.Catalog.Core.Network.Signals;

namespace Belterex.Catalog.Core.Network.Configs {
    public class NetworkConfig : StrangeConfig {
        public override void MapBindings(IInjectionBinder injectionBinder) {
            injectionBinder.Bind<OpenUrlSignal>().ToSingleton().CrossContext();
        }

        public override void MapBindings(ICommandBinder commandBinder) {
            commandBinder.Bind<OpenUrlSignal>().To<OpenUrlCommand>();
        }
    }
}
