/*
 * Scans all clothing contexts once to build three available filters. These are a price filter
 * spanning the lowest to the highest price, a color filter listing each distinct color, and a
 * material filter listing each distinct non-empty material. The results are appended to
 * FiltersModel.AvailableFilters, and none of them is made active.
 */
using System.Collections.Generic;
using System;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Filters.Checks;
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Core.Filters.Signals;
using strange.extensions.command.impl;
using Belterex.Catalog.Core.Clothings.Contexts;
using UnityEngine;

namespace Belterex.Catalog.Core.Filters.Commands
{
	public class InitAvailableFiltersCommand : Command
	{
		[Inject]
		public ClothingContextService ClothingContextService { get; set; }

		[Inject]
		public FiltersModel FiltersModel { get; set; }

		public override void Execute()
		{
			// These seed the running min and max. Prices 20, 35 and 12 give 12..35. With no
			// clothing the range stays float.MaxValue..0, and no price fits it.
			float minPrice = float.MaxValue;
			float maxPrice = 0;
			HashSet<Color> colors = new HashSet<Color>();
			HashSet<string> materials = new HashSet<string>();
			foreach (ClothingContext clothing in this.ClothingContextService.Contexts)
			{
				minPrice = Math.Min(minPrice, clothing.Price);
				maxPrice = Math.Max(maxPrice, clothing.Price);
				colors.Add(clothing.Color);
				if (!String.IsNullOrEmpty(clothing.Material))
				{
					materials.Add(clothing.Material);
				}
			}

			this.FiltersModel.AvailableFilters.Add(
				new FilterModel(new PriceFilterCheck
				{
					MinPrice = minPrice,
					MaxPrice = maxPrice,
					GlobalMinPrice = minPrice,
					GlobalMaxPrice = maxPrice
				}));
			this.FiltersModel.AvailableFilters.Add(
				new FilterModel(new ColorFilterCheck
				{
					AvailableColors = colors
				}));
			this.FiltersModel.AvailableFilters.Add(
				new FilterModel(new MaterialFilterCheck
				{
					AvailableMaterials = materials
				}));
		}
	}
}
