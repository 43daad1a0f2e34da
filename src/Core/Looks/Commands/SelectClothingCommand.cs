/*
 * Changes which available clothing is selected and swaps it in the editing look. The selection
 * index is updated and announced first. Then the clothing at the old index is removed and the one
 * at the new index is added, each with its own signal, and ClothingsChangedSignal fires last.
 * LookModule binds the added and removed signals to commands that add and remove look layers.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using Belterex.Catalog.Core.Looks.Services;
    using strange.extensions.command.impl;
    using Belterex.Catalog.Core.Clothings.Contexts;
    using Belterex.Catalog.Core.Looks.Signals;
    using Belterex.Catalog.Core.Tuck.Models;

    public class SelectClothingCommand : Command
    {
        [Inject]
        public ClothingAddedSignal ClothingAddedSignal { get; set; }

        [Inject]
        public ClothingRemovedSignal ClothingRemovedSignal { get; set; }

        [Inject]
        public ClothingsChangedSignal ClothingsChangedSignal { get; set; }

        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

        [Inject]
        public SelectedClothingChangedSignal SelectedClothingChangedSignal { get; set; }

        [Inject]
        public int SelectionIndex { get; set; }

        [Inject]
        public TuckModel TuckModel { get; set; }

        public override void Execute()
        {
            // Selecting the current index again returns early, so no signals fire.
            if (SelectionIndex == ClothingSelectionService.SelectionIndex)
            {
                return;
            }

            var look = ClothingSelectionService.Look;

            // A saved look is never edited in place; an unsaved copy with the same clothings
            // becomes the editing look first. Without a look, an empty one does.
            if (look == null || look.IsSaved)
            {
                ClothingSelectionService.Look = look = CreateNewLook(look);
                EditingLookChangedSignal.Dispatch(look);
            }

            // The old index is read before it is overwritten, because the clothing to remove is
            // found through it.
            var previousSelectedIndex = ClothingSelectionService.SelectionIndex;
            ClothingSelectionService.SelectionIndex = SelectionIndex;

            SelectedClothingChangedSignal.Dispatch();

            // Replace previously selected clothing with new one.
            var previousClothingContext = GetClothing(previousSelectedIndex);
            // Example: moving from index 2 to 5 removes AvailableClothings[2] and adds
            // AvailableClothings[5]. Moving to -1 only removes, and moving from -1 only adds.
            var newClothingContext = GetClothing(ClothingSelectionService.SelectionIndex);

            if (previousClothingContext != null)
            {
                look.Clothings.Remove(previousClothingContext);
                ClothingRemovedSignal.Dispatch(look, previousClothingContext);
            }

            if (newClothingContext != null)
            {
                look.Clothings.Add(newClothingContext);
                ClothingAddedSignal.Dispatch(look, newClothingContext);
            }

            ClothingsChangedSignal.Dispatch();
        }

        private LookContext CreateNewLook(LookContext templateLook)
        {
            return new LookContext(templateLook?.Clothings, TuckModel.IsTuckEnabled);
        }

        /// <summary>
        /// Any index outside AvailableClothings, such as -1 for no selection, gives null, so
        /// nothing is removed or added for it.
        /// </summary>
        private ClothingContext GetClothing(int selectionIndex)
        {
            var availableClothings = ClothingSelectionService.AvailableClothings;

            if (selectionIndex < 0 || selectionIndex >= availableClothings.Count)
            {
                return null;
            }

            return availableClothings[selectionIndex];
        }
    }
}
