/*
 * Strange signal carrying a clothing category context as its payload.
 */
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class SelectedCategoryChangedSignal : Signal<ClothingCategoryContext>
	{
	}
}
