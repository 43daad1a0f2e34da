/*
 * Recomputes the selection index as the position of the first available clothing that the editing
 * look contains, then announces it. With no selected category, no look, or no match, the index
 * becomes -1. For example, a look that holds only AvailableClothings[4] gives 4. The signal fires
 * even when the index did not change.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using Belterex.Catalog.Core.Looks.Services;
    using Belterex.Catalog.Core.Looks.Signals;
    using strange.extensions.command.impl;

    public class UpdateSelectedClothingCommand : Command
    {
        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public SelectedClothingChangedSignal SelectedClothingChangedSignal { get; set; }

        public override void Execute()
        {
            var selectedIndex = -1;

            if (ClothingSelectionService.SelectedCategory != null && ClothingSelectionService.Look != null)
            {
                for (var index = 0; index < ClothingSelectionService.AvailableClothings.Count; index++)
                {
                    var clothingContext = ClothingSelectionService.AvailableClothings[index];
                    if (ClothingSelectionService.Look.Clothings.Contains(clothingContext))
                    {
                        selectedIndex = index;
                        break;
                    }
                }
            }

            ClothingSelectionService.SelectionIndex = selectedIndex;
            SelectedClothingChangedSignal.Dispatch();
        }
    }
}
