/*
 * Accepts clothing whose Color is in Colors; a null or empty Colors accepts everything, and Reset
 * sets Colors back to null. AvailableColors holds the distinct colors gathered by
 * InitAvailableFiltersCommand.
 */
using System.Collections.Generic;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Filters.Checks
{
	public class ColorFilterCheck : FilterCheck
	{
		public ICollection<Color> AvailableColors { get; set; }

		public List<Color> Colors { get; set; }

		public override bool IsValid(ClothingContext clothing)
		{
			if (this.Colors == null || this.Colors.Count == 0)
			{
				return true;
			}
			return this.Colors.Contains(clothing.Color);
		}

		public override void Reset()
		{
			Colors = null;
		}
	}
}
