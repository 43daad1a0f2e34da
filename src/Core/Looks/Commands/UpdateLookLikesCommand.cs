/*
 * Copies a stored look's like count into its registered context and fires the context's
 * LikedTrigger. LookModule runs this on LookLikedSignal, which LikeLookCommand dispatches after
 * adding a like.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using UnityEngine;
    using Belterex.Catalog.Core.Looks.Services;
    using strange.extensions.command.impl;

    public class UpdateLookLikesCommand : Command
    {
        [Inject]
        public LookContextService LookContextService { get; set; }

        [Inject]
        public int LookId { get; set; }

        [Inject]
        public LookService LookService { get; set; }

        public override void Execute()
        {
            var lookData = LookService.GetLook(LookId);
            if (lookData == null)
            {
                Debug.LogWarningFormat("No look found with id {0}", LookId);
                return;
            }

            var lookContext = LookContextService.GetContext(LookId);
            // Both the stored look and its context must exist. If either is missing, a warning is
            // logged and nothing changes.
            if (lookContext == null)
            {
                Debug.LogWarningFormat("No look context found with id {0}", LookId);
                return;
            }

            lookContext.Likes = lookData.Likes;
            lookContext.LikedTrigger.Invoke();
        }
    }
}
