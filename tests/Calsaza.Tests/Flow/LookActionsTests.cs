/*
 * Drives the running program through the designer's look actions: the outfit menu's cancel, clear
 * and bookmark choices, saving a look and loading it back, liking and sharing it, swapping a
 * garment variant, and the preview shown while the look is empty. Each test builds a ProgramRun,
 * opens the designer through DesignerTests, and reaches view contexts through DressingTests. Where
 * loading takes frames, the tests step the frame loop with RunUntil. EditingLook reads the look
 * held by the injected ClothingSelectionService, so every assertion about the current outfit goes
 * through that one service.
 */
using System.IO;
using System.Linq;
using Belterex.Catalog.Calsaza.CategorySelection.Views;
using Belterex.Catalog.Calsaza.ClothingDetails.Views;
using Belterex.Catalog.Calsaza.ClothingPreview.Views;
using Belterex.Catalog.Calsaza.NavigationBar.Views;
using Belterex.Catalog.Calsaza.LayerStack.Views;
using Belterex.Catalog.Calsaza.OutfitMenu.Views;
using Belterex.Catalog.Calsaza.ProductSelection.Views;
using Belterex.Catalog.Core.LookEditor.Views;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class LookActionsTests {
		private static LookContext EditingLook(ProgramRun run) {
			// The service is resolved again on each call, so callers see whichever look it holds
			// at that moment; LoadSavedLook guards the result with ?. while polling.
			return run.Root.Context.injectionBinder.GetInstance<ClothingSelectionService>().Look;
		}

		/// <summary>Loads the saved look and waits until its layers are loaded and meshed.</summary>
		private static LookContext LoadSavedLook(ProgramRun run, LookActionsContext actions) {
			actions.DoLoadLook(actions.Looks.Single());
			// Loading takes frames: the loop runs until the look has layers and has stopped
			// loading, up to RunUntil's default of 3000 frames, else the test fails with the log.
			run.RunUntil(() => EditingLook(run)?.Layers.Count > 0 && !EditingLook(run).IsLoading);
			LookContext look = EditingLook(run);
			// Layer order is asserted exactly, jacket first, although the look was dressed shirt
			// first.
			Assert.Equal(new[] { "jacket-denim", "shirt-white" }, look.Layers.Select(layer => layer.Clothing.Identifier));
			// Only the first part of each layer is checked for a mesh.
			Assert.All(look.Layers, layer => Assert.NotNull(layer.Parts[0].Mesh));
			return look;
		}

		[Fact]
		public void OutfitMenuClosesTheCatalogClearsTheLookAndShowsBookmarks() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				var navigation = DressingTests.Context<NavigationBarContext>();
				var menu = DressingTests.Context<OutfitMenuContext>();
				// Opening the catalog first lets the next steps show that opening the outfit menu
				// hides the catalog menu.
				navigation.DoToggleCategorySelection();
				navigation.DoToggleOutfitMenu();
				Assert.True(menu.IsVisible);
				Assert.False(DressingTests.Context<CatalogMenuContext>().IsVisible);
				menu.DoCancel();
				Assert.False(menu.IsVisible);

				DressingTests.Dress(run, "shirt-white");
				// Clearing is offered only once the look holds a garment.
				Assert.True(menu.CanClearLook);
				navigation.DoToggleOutfitMenu();
				// Clearing empties the look, withdraws the clear option and closes the menu within
				// the call, with no frames run.
				menu.DoClearLook();
				Assert.Empty(EditingLook(run).Clothings);
				Assert.False(menu.CanClearLook);
				Assert.False(menu.IsVisible);

				navigation.DoToggleOutfitMenu();
				// Showing bookmarks closes the menu, and in this fresh run the product selection
				// then lists no buttons.
				menu.DoShowBookmarks();
				Assert.False(menu.IsVisible);
				Assert.Empty(Object.FindObjectOfType<ProductSelectionView>().Context.Buttons);
			}
		}

		[Fact]
		public void SavedLookIsClearedLoadedLikedSharedAndRestoredAtStart() {
			string looksFile;
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				DressingTests.Dress(run, "shirt-white", "jacket-denim");
				var actions = DressingTests.Context<LookActionsContext>();
				actions.DoSaveLook();
				// The saved file's text is kept so the second run can start from it.
				looksFile = File.ReadAllText(Path.Combine(run.PersistentDataPath, "looks.dat"));
				Assert.Single(actions.Looks);
				// Dressing after saving changes only the editing look: the saved look still has
				// two clothings and the editing look three.
				DressingTests.Dress(run, "sweater-grey");
				Assert.Equal(2, actions.Looks.Single().Clothings.Count);
				Assert.Equal(3, EditingLook(run).Clothings.Count);

				DressingTests.Context<NavigationBarContext>().DoToggleOutfitMenu();
				DressingTests.Context<OutfitMenuContext>().DoClearLook();
				// With no layers left, LoadSavedLook's wait can only end on the reloaded look.
				Assert.Empty(EditingLook(run).Layers);
				LookContext look = LoadSavedLook(run, actions);

				actions.DoLikeLook();
				Assert.Equal(1, look.Likes);
				actions.DoShareLook();
				// The shared file is the last entry in NativeShare's history; its first four bytes
				// must be the PNG signature, 0x89 followed by "PNG".
				byte[] shared = File.ReadAllBytes(NativeShare.History.Last().Files.Single());
				Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, shared.Take(4));

				DressingTests.Context<LayerStackContext>().LayerButtons[1].DoSelect();
				// Picking the blue shirt variant must replace the white shirt in the editing look.
				DressingTests.Context<ClothingDetailsContext>().Variants.Single(variant => variant.Clothing.Identifier == "shirt-blue").DoSelect();
				run.RunUntil(() => !EditingLook(run).IsLoading);
				Assert.Equal(new[] { "jacket-denim", "shirt-blue" }, EditingLook(run).Layers.Select(layer => layer.Clothing.Identifier));
				// The saved look still holds the white shirt, so editing a loaded look leaves the
				// saved copy alone; identifiers are sorted because the saved order is not
				// asserted.
				Assert.Equal(new[] { "jacket-denim", "shirt-white" }, actions.Looks.Single().Clothings.Select(clothing => clothing.Identifier).OrderBy(id => id));
			}
			using (var run = new ProgramRun()) {
				// The file is written before the designer opens, so the new run starts with the
				// saved look, which must load with no errors logged.
				File.WriteAllText(Path.Combine(run.PersistentDataPath, "looks.dat"), looksFile);
				DesignerTests.OpenDesigner(run);
				LoadSavedLook(run, DressingTests.Context<LookActionsContext>());
				Assert.Empty(run.Errors);
			}
		}
		[Fact]
		public void PreviewShowsTheCategorysGarmentWhileTheLookIsEmpty() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				var preview = DressingTests.Context<ClothingPreviewContext>();
				// An empty look with no category chosen shows no preview.
				Assert.Null(preview.ClothingLayer);
				DressingTests.Context<NavigationBarContext>().DoToggleCategorySelection();
				var categories = DressingTests.Context<CategorySelectionContext>();
				categories.CategoryButtons.Single(button => button.Category.Identifier == "dresses").DoSelect();
				// Choosing the dresses category previews its garment on the empty look.
				Assert.Equal("dress-yellow", preview.ClothingLayer.Clothing.Identifier);

				DressingTests.Dress(run, "dress-yellow");
				// Dressing withdraws the preview, and clearing the look brings it back for the
				// category that is still selected.
				Assert.Null(preview.ClothingLayer);
				DressingTests.Context<NavigationBarContext>().DoToggleOutfitMenu();
				DressingTests.Context<OutfitMenuContext>().DoClearLook();
				Assert.Equal("dress-yellow", preview.ClothingLayer.Clothing.Identifier);
			}
		}
	}
}
