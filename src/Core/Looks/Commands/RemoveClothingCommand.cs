/*
 * Removes a clothing from the editing look, unloads its visualization and announces the change.
 * LookModule binds ClothingRemovedSignal to RemoveLookLayerCommand, which drops the matching
 * layer. It binds UpdateSelectedClothingSignal to a command that recomputes the selection index.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using UnityEngine;
    using Belterex.Catalog.Core.Clothings.Contexts;
    using Belterex.Catalog.Core.Looks.Services;
    using strange.extensions.command.impl;
    using Belterex.Catalog.Core.Looks.Signals;
    using Belterex.Catalog.Core.Clothings.Signals;
    using Belterex.Catalog.Core.Tuck.Models;

    public class RemoveClothingCommand : Command
    {
        [Inject]
        public ClothingContext Clothing { get; set; }

        [Inject]
        public ClothingRemovedSignal ClothingRemovedSignal { get; set; }

        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

        [Inject]
        public TuckModel TuckModel { get; set; }

        [Inject]
        public UnloadClothingVisualizationSignal UnloadClothingVisualizationSignal { get; set; }

        [Inject]
        public UpdateSelectedClothingSignal UpdateSelectedClothingSignal { get; set; }

        public override void Execute()
        {
            // A saved look is never changed in place; an unsaved copy becomes the editing look first.
            var look = ClothingSelectionService.Look;
            // Because of the Contains check, a saved look without this clothing stays the editing
            // look, and the removal below then fails with a warning.
            if (look.IsSaved && look.Clothings.Contains(Clothing))
            {
                ClothingSelectionService.Look = look = new LookContext(look.Clothings, TuckModel.IsTuckEnabled);
                EditingLookChangedSignal.Dispatch(look);
            }

            // This reads the selection service again, so it acts on whichever look is the editing
            // look now.
            if (!ClothingSelectionService.Look.Clothings.Remove(Clothing))
            {
                Debug.LogWarning("Clothing " + Clothing + " not in look, can't remove");
                return;
            }

            // These signals fire only after a successful removal.
            UnloadClothingVisualizationSignal.Dispatch(Clothing);

            ClothingRemovedSignal.Dispatch(ClothingSelectionService.Look, Clothing);
            UpdateSelectedClothingSignal.Dispatch();
        }
    }
}
