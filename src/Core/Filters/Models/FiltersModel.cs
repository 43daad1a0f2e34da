/*
 * Holds every available filter and the active subset. A clothing passes when all active checks
 * accept it, so an empty Filters list lets everything through. Filter is evaluated lazily, when
 * the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Filters.Models
{
	public class FiltersModel
	{
		public FiltersModel()
		{
			this.AvailableFilters = new List<FilterModel>();
			this.Filters = new List<FilterModel>();
		}

		public List<FilterModel> AvailableFilters { get; private set; }

		public List<FilterModel> Filters { get; private set; }

		public IEnumerable<ClothingContext> Filter(IEnumerable<ClothingContext> clothings)
		{
			return clothings.Where(IsValid);
		}

		public bool IsValid(ClothingContext clothing)
		{
			return this.Filters.TrueForAll(filter => filter.Check.IsValid(clothing));
		}
	}
}
