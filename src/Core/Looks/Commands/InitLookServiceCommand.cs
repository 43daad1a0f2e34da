/*
 * When the module launches, initializes the look store, then dispatches one
 * CreateLookContextSignal per stored look so that each look gets a registered context. Init must
 * run before GetLooks.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using Belterex.Catalog.Core.Looks.Services;
    using Belterex.Catalog.Core.Looks.Signals;
    using strange.extensions.command.impl;

    public class InitLookServiceCommand : Command
    {
        [Inject]
        public CreateLookContextSignal CreateLookContextSignal { get; set; }

        [Inject]
        public LookService LookService { get; set; }

        public override void Execute()
        {
            LookService.Init();

            var looks = LookService.GetLooks();
            foreach (var look in looks)
            {
                CreateLookContextSignal.Dispatch(look.Id);
            }
        }
    }
}
