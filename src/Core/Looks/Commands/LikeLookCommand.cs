/*
 * Adds a like to a stored look, then announces it. LookModule binds that announcement to
 * UpdateLookLikesCommand, which copies the new count into the look's context.
 */
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Looks.Commands
{
    public class LikeLookCommand : Command
    {
        [Inject]
        public int LookId { get; set; }

        [Inject]
        public LookLikedSignal LookLikedSignal { get; set; }

        [Inject]
        public LookService LookService { get; set; }

        public override void Execute()
        {
            LookService.AddLike(LookId);
            LookLikedSignal.Dispatch(LookId);
        }
    }
}
