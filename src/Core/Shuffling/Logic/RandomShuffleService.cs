/*
 * Picks a random outfit. It draws a target count, shuffles the layers that have clothing, and
 * draws one filtered clothing per layer until the count is reached or the layers run out. The
 * layer list and the layer map are built on first use and then kept, so they reflect the contexts
 * and tuck setting of that moment. Filters are reapplied on every pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Slash.Collections.Extensions;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Core.Looks.Utils;
using Belterex.Catalog.Core.Tuck.Models;

namespace Belterex.Catalog.Core.Shuffling.Logic {
	public class RandomShuffleService {
		[Serializable]
		public class Settings {
			public int MaxClothingCount = 10;

			public int MinClothingCount = 1;
		}

		readonly Random random;

		readonly Settings settings;

		IList<int> layers;

		Dictionary<int, IList<ClothingContext>> layerToClothingsMapping;
		[Inject] public ClothingContextService ClothingContextService { get; set; }

		[Inject] public FiltersModel FiltersModel { get; set; }

		[Inject] public TuckModel TuckModel { get; set; }

		public RandomShuffleService(Settings settings) {
			this.settings = settings;
			this.random = new Random(DateTime.Now.Millisecond);
		}

		public IEnumerable<ClothingContext> GetRandomCombination() {
			// The upper bound of Next is exclusive, hence the +1: with the defaults the count is 1
			// to 10 inclusive.
			int maxClothingCount = this.random.Next(this.settings.MinClothingCount, this.settings.MaxClothingCount + 1);

			if (this.layers == null) {
				this.layers = CacheAvailableLayers().ToList();
			}
			// Shuffles the cached list in place, so each call starts from the previous order and
			// produces a new one.
			this.layers.Shuffle(this.random);

			List<ClothingContext> clothings = new List<ClothingContext>();
			// Takes at most one clothing per layer. Example: with target 3, shuffled layers 5, 2,
			// 7, 1 and layer 2 filtered empty, the result has clothing from 5, 7 and 1. If fewer
			// layers are usable than the target, the list is shorter and may be empty.
			foreach (int layer in this.layers) {
				ClothingContext clothing = GetRandomClothing(layer);
				if (clothing == null) {
					continue;
				}

				clothings.Add(clothing);
				if (clothings.Count >= maxClothingCount) {
					break;
				}
			}

			return clothings;
		}

		/// <summary>
		/// Layer 0 is left out, so clothing on layer 0 is never picked even though
		/// CacheClothingsByLayer still groups it.
		/// </summary>
		IEnumerable<int> CacheAvailableLayers() {
			return
				this.ClothingContextService.Contexts
					.Select(clothing => clothing.GetClothingLayer(this.TuckModel.IsTuckEnabled))
					.Where(layer => layer != 0)
					.Distinct();
		}

		Dictionary<int, IList<ClothingContext>> CacheClothingsByLayer() {
			Dictionary<int, IList<ClothingContext>> map = new Dictionary<int, IList<ClothingContext>>();

			IEnumerable<ClothingContext> clothings = this.ClothingContextService.Contexts;
			foreach (ClothingContext clothing in clothings) {
				int clothingLayer = clothing.GetClothingLayer(this.TuckModel.IsTuckEnabled);
				IList<ClothingContext> layerClothings;
				if (!map.TryGetValue(clothingLayer, out layerClothings)) {
					map[clothingLayer] = layerClothings = new List<ClothingContext>();
				}
				layerClothings.Add(clothing);
			}
			return map;
		}

		ClothingContext GetRandomClothing(int layer) {
			if (this.layerToClothingsMapping == null) {
				this.layerToClothingsMapping = CacheClothingsByLayer();
			}

			IList<ClothingContext> clothings;
			if (!this.layerToClothingsMapping.TryGetValue(layer, out clothings)) {
				return null;
			}
			clothings = this.FiltersModel.Filter(clothings).ToList();

			return clothings.Count <= 0 ? null : clothings[this.random.Next(0, clothings.Count)];
		}
	}
}
