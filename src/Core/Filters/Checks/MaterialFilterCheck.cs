/*
 * Accepts clothing whose Material is in Materials; a null or empty Materials accepts everything,
 * and Reset sets it back to null. AvailableMaterials holds the distinct non-empty materials
 * gathered by InitAvailableFiltersCommand.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Filters.Checks
{
	public class MaterialFilterCheck : FilterCheck
	{
		public ICollection<string> AvailableMaterials { get; set; }

		public List<string> Materials { get; set; }

		public override bool IsValid(ClothingContext clothing)
		{
			if (this.Materials == null || this.Materials.Count == 0)
			{
				return true;
			}
			return this.Materials.Contains(clothing.Material);
		}

		public override void Reset()
		{
			Materials = null;
		}
	}
}
