/*
 * Holds the shared state of clothing selection: the filtered list that is shown, the last selected
 * clothing, and the unfiltered source list used for refiltering.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Models
{
	public class ClothingSelectionModel
	{
		public List<ClothingContext> Clothings { get; set; }
		public ClothingContext SelectedClothing { get; set; }
		public List<ClothingContext> UnfilteredClothings { get; set; }
	}
}
