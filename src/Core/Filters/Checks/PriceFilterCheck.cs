/*
 * Accepts clothing priced within MinPrice..MaxPrice, with both ends inclusive, and Reset copies
 * the global range back. With a range of 12..35, prices 12 and 35 pass and 35.5 fails.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Filters.Checks
{
	public class PriceFilterCheck : FilterCheck
	{
		public float GlobalMaxPrice { get; set; }

		public float GlobalMinPrice { get; set; }

		public float MaxPrice { get; set; }

		public float MinPrice { get; set; }

		public override bool IsValid(ClothingContext clothing)
		{
			return clothing.Price >= this.MinPrice && clothing.Price <= this.MaxPrice;
		}

		public override void Reset()
		{
			MinPrice = GlobalMinPrice;
			MaxPrice = GlobalMaxPrice;
		}
	}
}
