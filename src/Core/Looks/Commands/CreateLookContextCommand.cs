/*
 * Builds the in-memory context of a stored look and registers it under the look's id. The look's
 * clothing identifiers are turned into clothing contexts in order. Any identifier without a
 * context is logged and left out. The resulting context is marked saved and given the stored like
 * count.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using System.Collections.Generic;
    using UnityEngine;
    using Belterex.Catalog.Core.Clothings.Contexts;
    using Belterex.Catalog.Core.Clothings.Services;
    using Belterex.Catalog.Core.Looks.Services;
    using Belterex.Catalog.Core.Tuck.Models;
    using strange.extensions.command.impl;

    public class CreateLookContextCommand : Command
    {
        [Inject]
        public ClothingContextService ClothingContextService { get; set; }

        [Inject]
        public LookContextService LookContextService { get; set; }

        [Inject]
        public int LookId { get; set; }

        [Inject]
        public LookService LookService { get; set; }

        [Inject]
        public TuckModel TuckModel { get; set; }

        public override void Execute()
        {
            // A missing look logs a warning and returns before SetContext, so nothing is
            // registered for this id.
            var lookData = LookService.GetLook(LookId);
            if (lookData == null)
            {
                Debug.LogWarningFormat("No look found with id {0}", LookId);
                return;
            }

            var clothings = new List<ClothingContext>();
            foreach (var clothingIdentifier in lookData.Clothings)
            {
                var clothingContext = ClothingContextService.GetContext(clothingIdentifier);
                if (clothingContext == null)
                {
                    Debug.LogErrorFormat("No context for clothing {0} of look {1}", clothingIdentifier, lookData.Id);
                    // Skipping keeps the rest of the look usable: a look with three identifiers,
                    // one of them unknown, ends up with two clothings.
                    continue;
                }

                clothings.Add(clothingContext);
            }

            // The layers are built from the clothings, so the look shows like any look when loaded.
            var lookContext = new LookContext(clothings, TuckModel.IsTuckEnabled)
            {
                Id = LookId,
                IsSaved = true,
                Likes = lookData.Likes
            };

            LookContextService.SetContext(LookId, lookContext);
        }
    }
}
