/*
 * Shuffles the look from the catalog menu, first with no filter and then under a price filter.
 * Every shuffle is waited out until the wait overlay hides, and the resulting look is then
 * checked. The shuffle button view is given the menu's shuffle button context by hand. The
 * selection service supplies the look that each shuffle produced.
 */
using System.Linq;
using Belterex.Catalog.Calsaza.CategorySelection.Views;
using Belterex.Catalog.Calsaza.Filters.Views;
using Belterex.Catalog.Calsaza.Filters.Views.Settings;
using Belterex.Catalog.Calsaza.NavigationBar.Views;
using Belterex.Catalog.Calsaza.Shuffling.Views;
using Belterex.Catalog.Calsaza.WaitOverlay.Views;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Utils;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class ShuffleTests {
		[Fact]
		public void ShuffleLoadsAFilteredLookUnderTheWaitOverlay() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				Object.FindObjectOfType<NavigationBarView>().Context.DoToggleCategorySelection();
				CatalogMenuContext menu = Object.FindObjectOfType<CatalogMenuView>().Context;
				// The catalog menu's scene binds its shuffle button to the shuffle button view.
				Object.FindObjectOfType<ShuffleButtonView>().Context = menu.ShuffleButton;
				WaitOverlayContext overlay = Object.FindObjectOfType<WaitOverlayView>().Context;
				var selection = run.Root.Context.injectionBinder.GetInstance<ClothingSelectionService>();

				// Five shuffles in a row: each must close the catalog menu and yield a non-empty
				// look.
				for (int shuffle = 0; shuffle < 5; shuffle++) {
					menu.ShuffleButton.DoShuffle();
					// Later looks may come from loaded visualizations at once, hiding the overlay in the same call.
					Assert.True(overlay.IsVisible || shuffle > 0);
					Assert.False(menu.IsVisible);
					run.RunUntil(() => !overlay.IsVisible);
					LookContext look = selection.Look;
					Assert.NotEmpty(look.Clothings);
					// As many distinct layer indices as clothings, so no two garments share an
					// index.
					Assert.Equal(look.Clothings.Count, look.Layers.Select(layer => layer.Index).Distinct().Count());
				}

				menu.DoOpenFilterMenu();
				FilterMenuContext filters = Object.FindObjectOfType<FilterMenuView>().Context;
				((PriceFilterContext)filters.Filters[0].Settings).RatioMax = (40f - 14.5f) / 74.5f;
				filters.DoApplyFilters();
				for (int shuffle = 0; shuffle < 5; shuffle++) {
					menu.ShuffleButton.DoShuffle();
					run.RunUntil(() => !overlay.IsVisible);
					Assert.All(selection.Look.Clothings, clothing => Assert.InRange(clothing.Price, 14.5f, 40f));
				}
				Assert.Empty(run.Errors);
			}
		}
	}
}
