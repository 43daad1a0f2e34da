/*
 * Collects every clothing context whose category is the dispatched one and opens the clothing
 * selection with that list.
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using System.Linq;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Commands
{
	public class OpenClothingSelectionForCategoryCommand : Command
	{
		[Inject]
		public ClothingCategoryContext Category { get; set; }

		[Inject]
		public ClothingContextService ClothingContextService { get; set; }

		[Inject]
		public OpenClothingSelectionSignal OpenClothingSelectionSignal { get; set; }

		public override void Execute()
		{
			// The match uses ==, which is reference equality unless ClothingCategoryContext
			// overloads it. When nothing matches, an empty selection is still opened.
			var clothingsInSelectedCategory = this.ClothingContextService.Contexts.Where(clothing => clothing.Category == this.Category);
			this.OpenClothingSelectionSignal.Dispatch(clothingsInSelectedCategory.ToList());
		}
	}
}
