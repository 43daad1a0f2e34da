/*
 * Switches the selected clothing category and filters the available clothing down to items of that
 * category. It then announces the change and asks for the selected clothing to be refreshed.
 */
using System.Linq;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Looks.Commands {
	public class ChangeSelectedCategoryCommand : Command {
		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public ClothingContextService ClothingContextService { get; set; }

		[Inject]
        public ClothingCategoryContext SelectedCategory { get; set; }

		[Inject]
        public SelectedCategoryChangedSignal SelectedCategoryChangedSignal { get; set; }

		[Inject]
		public UpdateSelectedClothingSignal UpdateSelectedClothingSignal { get; set; }

		public override void Execute() {
			// Reselecting the current category does nothing, so no signals fire and the available
			// list is not rebuilt.
			if (this.SelectedCategory == this.ClothingSelectionService.SelectedCategory) return;

			this.ClothingSelectionService.SelectedCategory = this.SelectedCategory;
			this.ClothingSelectionService.AvailableClothings = this.ClothingContextService.Contexts
					.Where(clothing => clothing.Category == this.SelectedCategory).ToList();
			this.SelectedCategoryChangedSignal.Dispatch(this.SelectedCategory);
			this.UpdateSelectedClothingSignal.Dispatch();
		}
	}
}
