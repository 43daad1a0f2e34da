/*
 * Stores the editing look as a new saved look, registers its context under the returned id, then
 * announces that the saved looks changed.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using strange.extensions.command.impl;
using UnityEngine;

namespace Belterex.Catalog.Core.Looks.Commands
{
    public class SaveLookCommand : Command
    {
        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public LookContextService LookContextService { get; set; }

        [Inject]
        public LookService LookService { get; set; }

        [Inject]
        public SavedLooksChangedSignal SavedLooksChangedSignal { get; set; }

        public override void Execute()
        {
            var look = ClothingSelectionService.Look;
            if (look == null)
            {
                Debug.LogError("No editing look set.");
                return;
            }

            // Only identifiers are stored, in the look's clothing order. CreateLookContextCommand
            // turns them back into contexts.
            var clothingIdentifiers = new List<string>();

            foreach (var clothingContext in look.Clothings)
            {
                clothingIdentifiers.Add(clothingContext.Identifier);
            }

            var lookId = LookService.AddLook(clothingIdentifiers);

            look.Id = lookId;
            // Once marked saved, the look is no longer edited in place: SelectClothingCommand and
            // RemoveClothingCommand put a new look in its stead before changing clothings.
            look.IsSaved = true;

            LookContextService.SetContext(lookId, look);

            SavedLooksChangedSignal.Dispatch();
        }
    }
}
