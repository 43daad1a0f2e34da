/*
 * Checks the picks of RandomShuffleService against garments registered in a
 * ClothingContextService. Each garment has a category giving a layer and a tuck layer, and the
 * service gets empty filters and a tuck model with tuck turned off.
 */
using System.Linq;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.ClothingCategories.Data;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Core.Shuffling.Logic;
using Belterex.Catalog.Core.Tuck.Models;
using Belterex.Catalog.Data;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	public class ShuffleTests {
		/// <summary>
		/// Registers the garment under id, which is also its asset bundle name, and returns it.
		/// </summary>
		private static ClothingContext Garment(ClothingContextService clothings, string id, int layer, int layerTuck) {
			var category = new ClothingCategoryContext { Config = new ClothingCategory { Layer = layer, LayerTuck = layerTuck } };
			var clothing = new ClothingContext(new ClothingMetaData { AssetBundleName = id }) { Category = category };
			clothings.SetContext(id, clothing);
			return clothing;
		}

		[Fact]
		public void EachPickHasTheCountAndOneGarmentPerLayerOfTheTuckStateNeverLayerZero() {
			var clothings = new ClothingContextService();
			Garment(clothings, "shirt", 3, 1);
			Garment(clothings, "tshirt", 3, 1);
			Garment(clothings, "trousers", 2, 0);
			Garment(clothings, "scarf", 0, 0);
			var tuck = new TuckModel { IsTuckEnabled = false };
			var service = new RandomShuffleService(new RandomShuffleService.Settings { MinClothingCount = 2, MaxClothingCount = 2 }) {
				ClothingContextService = clothings, FiltersModel = new FiltersModel(), TuckModel = tuck
			};

			// Twenty picks give the random choice room to break the rule. With tuck off and a
			// count of exactly two, every pick must hold one layer-2 and one layer-3 garment. So
			// the layer-0 scarf never appears and the two layer-3 shirts never come together.
			for (int pick = 0; pick < 20; pick++) {
				var layers = service.GetRandomCombination().Select(clothing => clothing.Category.Layer).ToList();
				Assert.Equal(new[] { 2, 3 }, layers.OrderBy(layer => layer));
			}
		}
	}
}
