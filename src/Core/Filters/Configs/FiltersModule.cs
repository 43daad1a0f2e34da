/*
 * Registers the filter state and its signals with StrangeIoC. FiltersModel and six signals are
 * cross-context singletons, so every context reads and dispatches the same instances. Five of the
 * signals are mapped to commands. FiltersChangedSignal has no command here; it is the notification
 * those commands dispatch after the active filters change.
 */
using Belterex.Catalog.Core.Filters.Commands;
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Core.Filters.Signals;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace Belterex.Catalog.Core.Filters.Configs
{
	/// <summary>
	/// Holds the filtering logic and data.
	/// </summary>
	public class FiltersModule : StrangeModule
	{
		public override void MapBindings(IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<FiltersModel>().ToSingleton().CrossContext();

			injectionBinder.Bind<InitAvailableFiltersSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AddFilterSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<RemoveFilterSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ApplyFiltersSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ClearFiltersSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<FiltersChangedSignal>().ToSingleton().CrossContext();
		}

		public override void MapBindings(ICommandBinder commandBinder)
		{
			// ClothingsFiltersBridge dispatches this after the clothing database is initialized.
			commandBinder.Bind<InitAvailableFiltersSignal>().To<InitAvailableFiltersCommand>();
			commandBinder.Bind<AddFilterSignal>().To<AddFilterCommand>();
			commandBinder.Bind<RemoveFilterSignal>().To<RemoveFilterCommand>();
			commandBinder.Bind<ApplyFiltersSignal>().To<ApplyFiltersCommand>();
			commandBinder.Bind<ClearFiltersSignal>().To<ClearFiltersCommand>();
		}
	}
}
