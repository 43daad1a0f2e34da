/*
 * Parameterless signal that runs InitAvailableFiltersCommand to build the available filters.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Filters.Signals
{
	public class InitAvailableFiltersSignal : Signal
	{
	}
}
