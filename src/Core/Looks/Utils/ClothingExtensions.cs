/*
 * Picks a clothing's layer number: 0 without a category, the tuck layer when tucking is on and
 * that value is positive, otherwise the normal layer.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Looks.Utils
{
	public static class ClothingExtensions
	{
		public static int GetClothingLayer(this ClothingContext clothing, bool isTuckEnabled)
		{
			var category = clothing.Category;
			if (category == null) return 0;

			return isTuckEnabled && category.LayerTuck > 0
				? category.LayerTuck
				: category.Layer;
		}
	}
}
