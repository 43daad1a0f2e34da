/*
 * Registers the look-shot wiring with the StrangeIoC context: the share signal is injected as one
 * shared instance, and dispatching it runs ShareLookCommand.
 */
using UnityEngine;
using UnityEngine.UI;
using Belterex.Catalog.Core.LookShot.Commands;
using Belterex.Catalog.Core.LookShot.Signals;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.injector.api;

namespace Belterex.Catalog.Core.LookShot.Configs
{
    public class LookShotConfig : StrangeConfig
    {
        #region Public Methods and Operators

        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ShareLookSignal>().ToSingleton();
        }

        public override void MapBindings(ICommandBinder commandBinder)
        {
            // Because of this binding, each Dispatch of ShareLookSignal executes a
            // ShareLookCommand.
            commandBinder.Bind<ShareLookSignal>().To<ShareLookCommand>();
        }

        #endregion
    }
}
