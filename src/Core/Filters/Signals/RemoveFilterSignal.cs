/*
 * Signal that carries the FilterModel which RemoveFilterCommand deactivates.
 */
using Belterex.Catalog.Core.Filters.Models;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Filters.Signals
{
	public class RemoveFilterSignal : Signal<FilterModel>
	{
	}
}
