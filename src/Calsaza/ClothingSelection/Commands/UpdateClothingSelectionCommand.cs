/*
 * Refilters the model's stored unfiltered clothings with the current filters and announces the
 * result as an update, not a replacement. The list carried by the signal is not read here; the
 * command uses the model's copy.
 */
using strange.extensions.command.impl;
using System.Linq;
using Belterex.Catalog.Calsaza.ClothingSelection.Models;
using Belterex.Catalog.Core.Filters.Models;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Commands
{
	public class UpdateClothingSelectionCommand : Command
	{
		[Inject]
		public ClothingSelectionModel ClothingSelectionModel { get; set; }

		[Inject]
		public FiltersModel FiltersModel { get; set; }

		[Inject]
		public ClothingsChangedSignal ClothingsChangedSignal { get; set; }

		public override void Execute()
		{
			// There is nothing to refilter before a selection has been opened.
			if (this.ClothingSelectionModel.UnfilteredClothings == null) return;

			this.ClothingSelectionModel.Clothings = this.FiltersModel.Filter(this.ClothingSelectionModel.UnfilteredClothings).ToList();
			this.ClothingsChangedSignal.Dispatch(this.ClothingSelectionModel.Clothings, true);
		}
	}
}
