/*
 * Holds the current clothing-picking state: the look being edited, the chosen category, the
 * clothings offered and an index into them.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks.Contexts;

namespace Belterex.Catalog.Core.Looks.Services
{
	public class ClothingSelectionService
	{
		#region Public Properties

		public List<ClothingContext> AvailableClothings { get; set; }

		public LookContext Look { get; set; }

		public ClothingCategoryContext SelectedCategory { get; set; }

		public ClothingContext SelectedClothing
		{
			get
			{
				if (this.AvailableClothings == null)
				{
					return null;
				}

				// An index outside the list, such as -1, yields null instead of throwing.
				return this.SelectionIndex < 0 || this.SelectionIndex >= this.AvailableClothings.Count ? null : this.AvailableClothings[this.SelectionIndex];
			}
		}

		public int SelectionIndex { get; set; }

		#endregion
	}
}
