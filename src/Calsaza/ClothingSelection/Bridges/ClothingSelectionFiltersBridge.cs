/*
 * Reruns the clothing selection whenever the filters change. It redispatches the model's
 * unfiltered list through the update signal, whose command filters that list again and announces
 * the result as an update.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.ClothingSelection.Models;
using Belterex.Catalog.Core.Filters.Signals;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Bridges
{
	public class ClothingSelectionFiltersBridge : StrangeBridge
	{
		[Inject]
		public ClothingSelectionModel ClothingSelectionModel { get; set; }

		[Inject]
		public FiltersChangedSignal FiltersChangedSignal { get; set; }

		[Inject]
		public UpdateClothingSelectionSignal UpdateClothingSelectionSignal { get; set; }

		protected override void Deinit()
		{
			this.FiltersChangedSignal.RemoveListener(this.OnFiltersChanged);
		}

		protected override void Init()
		{
			this.FiltersChangedSignal.AddListener(this.OnFiltersChanged);
		}

		private void OnFiltersChanged()
		{
			// The unfiltered list is null until a selection has been opened, so filter changes
			// that come before that are ignored.
			if (this.ClothingSelectionModel.UnfilteredClothings != null)
			{
				this.UpdateClothingSelectionSignal.Dispatch(this.ClothingSelectionModel.UnfilteredClothings);
			}
		}
	}
}
