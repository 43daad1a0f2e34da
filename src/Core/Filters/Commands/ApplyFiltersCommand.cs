/*
 * Command run for ApplyFiltersSignal, as bound in FiltersModule.
 */
using Belterex.Catalog.Core.Filters.Signals;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Core.Filters.Commands
{
	public class ApplyFiltersCommand : Command
	{
		public override void Execute()
		{
		}
	}
}
