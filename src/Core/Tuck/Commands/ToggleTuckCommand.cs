/*
 * Inverts the shared model's tuck-enabled flag and dispatches the new value, so two runs in a row
 * restore the original state.
 */
using Belterex.Catalog.Core.Tuck.Events;
using Belterex.Catalog.Core.Tuck.Models;

namespace Belterex.Catalog.Core.Tuck.Commands
{
    public class ToggleTuckCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public TuckModel TuckModel { get; set; }

        [Inject]
        public TuckStateChangedSignal TuckStateChangedSignal { get; set; }

        public override void Execute()
        {
            var tuckModel = this.TuckModel;
            tuckModel.IsTuckEnabled = !tuckModel.IsTuckEnabled;
            this.TuckStateChangedSignal.Dispatch(tuckModel.IsTuckEnabled);
        }
    }
}
