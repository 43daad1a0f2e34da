/*
 * Parameterless signal that runs ClearFiltersCommand to reset and clear filters.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Filters.Signals
{
	public class ClearFiltersSignal : Signal
	{
	}
}
