/*
 * Runs for OpenClothingSelectionSignal with the dispatched clothings injected. It copies them into
 * the model as the unfiltered list, stores the filtered result as the shown list and announces it
 * as a full replacement (updateOnly false).
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Calsaza.ClothingSelection.Models;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Core.Filters.Models;
using System.Collections.Generic;
using Belterex.Catalog.Core.Clothings.Contexts;
using System.Linq;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Commands
{
	public class OpenClothingSelectionCommand : Command
	{
		[Inject]
		public IEnumerable<ClothingContext> Clothings { get; set; }

		[Inject]
		public ClothingSelectionModel ClothingSelectionModel { get; set; }

		[Inject]
		public FiltersModel FiltersModel { get; set; }

		[Inject]
		public ClothingsChangedSignal ClothingsChangedSignal { get; set; }

		public override void Execute()
		{
			// Copying into a new list keeps the model apart from the caller's sequence; later
			// filter reruns read this copy again.
			this.ClothingSelectionModel.UnfilteredClothings = new List<ClothingContext>(this.Clothings);
			this.ClothingSelectionModel.Clothings = this.FiltersModel.Filter(this.ClothingSelectionModel.UnfilteredClothings).ToList();
			this.ClothingsChangedSignal.Dispatch(this.ClothingSelectionModel.Clothings, false);
		}
	}
}
