/*
 * Runs on RemoveFilterSignal with the dispatched FilterModel injected. It removes that instance
 * from the active Filters and dispatches FiltersChangedSignal only if the instance was actually
 * present.
 */
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Core.Filters.Signals;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Filters.Commands
{
	public class RemoveFilterCommand : Command
	{
		[Inject]
		public FilterModel FilterModel { get; set; }

		[Inject]
		public FiltersChangedSignal FiltersChangedSignal { get; set; }

		[Inject]
		public FiltersModel FiltersModel { get; set; }

		public override void Execute()
		{
			if (!this.FiltersModel.Filters.Remove(this.FilterModel))
			{
				return;
			}
			this.FiltersChangedSignal.Dispatch();
		}
	}
}
