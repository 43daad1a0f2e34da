/*
 * Strange signal carrying the clothing category context to select next.
 */
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class ChangeSelectedCategorySignal : Signal<ClothingCategoryContext>
	{
	}
}
