/*
 * Stores a requested tuck availability flag on the shared model and dispatches the change signal
 * with it. When the requested value already matches the model, it returns early, so listeners only
 * hear actual changes.
 */
using Belterex.Catalog.Core.Tuck.Events;
using Belterex.Catalog.Core.Tuck.Models;

namespace Belterex.Catalog.Core.Tuck.Commands
{
    public class SetTuckAvailabilityCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public bool IsAvailable { get; set; }

        [Inject]
        public TuckAvailabilityChangedSignal TuckAvailabilityChangedSignal { get; set; }

        [Inject]
        public TuckModel TuckModel { get; set; }

        public override void Execute()
        {
            if (this.IsAvailable == this.TuckModel.IsAvailable)
            {
                return;
            }

            this.TuckModel.IsAvailable = this.IsAvailable;

            this.TuckAvailabilityChangedSignal.Dispatch(this.TuckModel.IsAvailable);
        }
    }
}
