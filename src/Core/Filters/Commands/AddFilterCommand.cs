/*
 * Runs on AddFilterSignal with the dispatched FilterModel injected. It appends the model to the
 * active Filters and dispatches FiltersChangedSignal. When that same instance is already active it
 * does nothing, so a duplicate raises no change.
 */
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Core.Filters.Signals;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Filters.Commands
{
	public class AddFilterCommand : Command
	{
		[Inject]
		public FilterModel FilterModel { get; set; }

		[Inject]
		public FiltersChangedSignal FiltersChangedSignal { get; set; }

		[Inject]
		public FiltersModel FiltersModel { get; set; }

		public override void Execute()
		{
			if (this.FiltersModel.Filters.Contains(this.FilterModel))
			{
				return;
			}
			this.FiltersModel.Filters.Add(this.FilterModel);
			this.FiltersChangedSignal.Dispatch();
		}
	}
}
