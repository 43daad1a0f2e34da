/*
 * Button flags for the navigation bar, false until NavigationBarModule copies the setup settings
 * in.
 */
namespace Belterex.Catalog.Calsaza.NavigationBar.Models
{
	public class NavigationBarModel
	{
		public bool ShowCatalogButton { get; set; }

		public bool ShowOutfitMenuButton { get; set; }
	}
}
