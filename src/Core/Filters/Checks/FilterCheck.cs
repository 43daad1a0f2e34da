/*
 * Base for filter checks: IsValid tests one clothing, and Reset returns the check to its
 * unfiltered state.
 */
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Filters.Checks
{
	public abstract class FilterCheck
	{
		public abstract bool IsValid(ClothingContext clothing);

		public abstract void Reset();
	}
}
