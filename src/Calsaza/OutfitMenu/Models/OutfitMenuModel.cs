/*
 * Holds whether the outfit menu is visible; SetOutfitMenuVisibilityCommand writes it and mediators
 * read it.
 */
namespace Belterex.Catalog.Calsaza.OutfitMenu.Models {

	public class OutfitMenuModel {
		#region Properties

		public bool IsVisible { get; set; }
		#endregion
	}
}
