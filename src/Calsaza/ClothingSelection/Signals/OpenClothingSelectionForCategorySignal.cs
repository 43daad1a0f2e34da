/*
 * A signal carrying the category whose clothings should be opened for selection.
 */
using strange.extensions.signal.impl;
using Belterex.Catalog.Core.ClothingCategories.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Signals
{
	public class OpenClothingSelectionForCategorySignal : Signal<ClothingCategoryContext>
	{
	}
}
