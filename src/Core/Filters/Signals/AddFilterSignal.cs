/*
 * Signal that carries the FilterModel which AddFilterCommand makes active.
 */
using Belterex.Catalog.Core.Filters.Models;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Filters.Signals
{
	public class AddFilterSignal : Signal<FilterModel>
	{
	}
}
