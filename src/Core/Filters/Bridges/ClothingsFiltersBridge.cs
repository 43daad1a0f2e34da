/*
 * Relays the clothing database's initialization to the filters. Once
 * ClothingDatabaseInitializedSignal fires, it dispatches InitAvailableFiltersSignal, which
 * FiltersModule binds to InitAvailableFiltersCommand. The listener is attached in Init and
 * detached in Deinit, so each database initialization in that span runs that command once.
 */
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.injector.api;
using Belterex.Catalog.Core.ClothingDatabase.Signals;
using Belterex.Catalog.Core.Filters.Signals;

namespace Belterex.Catalog.Core.Filters.Bridges
{
	/// <summary>
	/// Bridge to combine the filters with the filter elements.
	/// </summary>
	public class ClothingsFiltersBridge : StrangeBridge
	{
		[Inject]
		public ClothingDatabaseInitializedSignal ClothingDatabaseInitializedSignal { get; set; }

		[Inject]
		public InitAvailableFiltersSignal InitAvailableFiltersSignal { get; set; }

		protected override void Deinit()
		{
			this.ClothingDatabaseInitializedSignal.RemoveListener(OnClothingDatabaseInitialized);
		}

		protected override void Init()
		{
			this.ClothingDatabaseInitializedSignal.AddListener(OnClothingDatabaseInitialized);
		}

		private void OnClothingDatabaseInitialized()
		{
			this.InitAvailableFiltersSignal.Dispatch();
		}
	}
}
