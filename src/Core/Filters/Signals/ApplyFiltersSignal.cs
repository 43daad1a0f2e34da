/*
 * Parameterless signal that FiltersModule maps to ApplyFiltersCommand.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Filters.Signals
{
	public class ApplyFiltersSignal : Signal
	{
	}
}
