/*
 * Runs the program end to end for bookmarks. A look is bookmarked from the toggle and a single
 * garment from its details, and both appear in the bookmark list. One of them is loaded back onto
 * the model, and the look's bookmark is then removed. A second run starts from the saved
 * Bookmarks.json and checks that the toggles, including a newly created toggle view, report the
 * remaining bookmark. List reads the product list view's context, and Garments reads the
 * identifiers of a bookmark button.
 */
using System.IO;
using System.Linq;
using Belterex.Catalog.Calsaza.Bookmarks.Views;
using Belterex.Catalog.Calsaza.ClothingDetails.Views;
using Belterex.Catalog.Calsaza.LayerStack.Views;
using Belterex.Catalog.Calsaza.NavigationBar.Views;
using Belterex.Catalog.Calsaza.OutfitMenu.Views;
using Belterex.Catalog.Calsaza.ProductSelection.Views;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Bookmarks.Services;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Thumbnails.Services;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class BookmarkTests {
		private static ProductSelectionContext List() {
			return Object.FindObjectOfType<ProductSelectionView>().Context;
		}

		private static string[] Garments(ProductSelectionButtonContext button) {
			return ((BookmarkModel)button.Product).Clothings.ToArray();
		}

		[Fact]
		public void BookmarksAreToggledListedLoadedAndKept() {
			string bookmarks;
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				LookContext dressed = DressingTests.Dress(run, "shirt-white", "jacket-denim");
				var toggle = DressingTests.Context<BookmarkToggleButtonContext>();
				string file = Path.Combine(run.PersistentDataPath, "Bookmarks.json");
				toggle.DoToggleBookmark();
				Assert.True(toggle.IsLookBookmarked);
				// The file stores the garment identifiers in the order they were dressed.
				Assert.Contains("[\"shirt-white\",\"jacket-denim\"]", File.ReadAllText(file));

				DressingTests.Context<NavigationBarContext>().DoToggleOutfitMenu();
				DressingTests.Context<OutfitMenuContext>().DoShowBookmarks();
				Assert.Single(List().Buttons);
				DressingTests.Context<LayerStackContext>().LayerButtons[1].DoSelect();
				var details = DressingTests.Context<ClothingDetailsContext>();
				details.BookmarkToggleButton.DoToggleBookmark();
				Assert.True(details.BookmarkToggleButton.IsLookBookmarked);
				var list = List();
				// Layer button 1 opens the shirt's details, so its toggle bookmarks the shirt
				// alone, which is listed ahead of the look.
				Assert.Equal(new[] { new[] { "shirt-white" }, new[] { "shirt-white", "jacket-denim" } }, list.Buttons.Select(Garments));
				run.RunUntil(() => list.Buttons.All(button => button.Thumbnail != null && !button.IsLoading));
				string thumbnails = Path.Combine(run.PersistentDataPath, "thumbnails");
				// The thumbnail folder is expected to hold a single PNG, and it belongs to the
				// two-garment look.
				run.RunUntil(() => Directory.Exists(thumbnails) && Directory.GetFiles(thumbnails, "*.png").Length == 1);
				Assert.NotNull(new LookThumbnailService(thumbnails).GetThumbnail(new[] { "shirt-white", "jacket-denim" }));

				list.Buttons[1].DoSelect();
				var editing = run.Root.Context.injectionBinder.GetInstance<ClothingSelectionService>();
				// Loading a bookmark replaces the look object, so the wait is for a different look
				// that has finished loading.
				run.RunUntil(() => editing.Look != dressed && !editing.Look.IsLoading);
				// The loaded look lists the jacket first, and the toggle still reports it as
				// bookmarked.
				Assert.Equal(new[] { "jacket-denim", "shirt-white" }, editing.Look.Layers.Select(layer => layer.Clothing.Identifier));
				Assert.True(toggle.IsLookBookmarked);
				toggle.DoToggleBookmark();
				Assert.False(toggle.IsLookBookmarked);
				Assert.Equal(new[] { new[] { "shirt-white" } }, List().Buttons.Select(Garments));
				// This text is kept and written into the second run's data path.
				bookmarks = File.ReadAllText(file);
				Assert.DoesNotContain("jacket-denim", bookmarks);
				Assert.Empty(run.Errors);
			}
			using (var run = new ProgramRun()) {
				// The file is written before the designer opens, so the bookmarks service starts
				// with its contents.
				File.WriteAllText(Path.Combine(run.PersistentDataPath, "Bookmarks.json"), bookmarks);
				DesignerTests.OpenDesigner(run);
				var service = run.Root.Context.injectionBinder.GetInstance<BookmarksService>();
				Assert.Equal(new[] { "shirt-white" }, service.Bookmarks.GetBookmarks().Single().Clothings);
				DressingTests.Dress(run, "shirt-white");
				Assert.True(DressingTests.Context<BookmarkToggleButtonContext>().IsLookBookmarked);
				Assert.True(new GameObject("Bookmark").AddComponent<BookmarkToggleButtonView>().Context.IsLookBookmarked);
				DressingTests.Context<LayerStackContext>().LayerButtons[0].DoSelect();
				Assert.True(DressingTests.Context<ClothingDetailsContext>().BookmarkToggleButton.IsLookBookmarked);
				Assert.Empty(run.Errors);
			}
		}
	}
}
