/*
 * Resets every available filter check to its unfiltered state, then empties the active Filters
 * list. FiltersChangedSignal is dispatched only when at least one filter was active, so clearing
 * an already empty list resets the checks without any notification.
 */
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Core.Filters.Signals;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Filters.Commands
{
	public class ClearFiltersCommand : Command
	{
		[Inject]
		public FiltersChangedSignal FiltersChangedSignal { get; set; }

		[Inject]
		public FiltersModel FiltersModel { get; set; }

		public override void Execute()
		{
			foreach (FilterModel filter in this.FiltersModel.AvailableFilters)
			{
				if (filter.Check != null)
				{
					filter.Check.Reset();
				}
			}
			if (this.FiltersModel.Filters.Count == 0)
			{
				return;
			}
			this.FiltersModel.Filters.Clear();
			this.FiltersChangedSignal.Dispatch();
		}
	}
}
