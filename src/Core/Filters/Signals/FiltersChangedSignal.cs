/*
 * Parameterless signal dispatched after the active filter list has changed.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Filters.Signals
{
	public class FiltersChangedSignal : Signal
	{
	}
}
