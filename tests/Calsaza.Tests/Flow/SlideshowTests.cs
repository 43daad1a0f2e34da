/*
 * Checks the look renderer and the slideshow. The first test dispatches RenderLookSignal with a
 * new two-garment look and a render texture. It then checks that the renderer takes the look only
 * after frames pass, with meshes built. The second starts with the slideshow setting on and passes
 * the tap-to-start screen. It watches the slideshow hand successive looks to the renderer, then
 * opens the designer by choosing a category. AssertDrawn is the shared check: the renderer holds
 * that very look and the first part of every layer has a mesh.
 */
using System.Linq;
using Belterex.Catalog.Calsaza.Application.Configs;
using Belterex.Catalog.Calsaza.CategorySelection.Views;
using Belterex.Catalog.Calsaza.Designer.Views;
using Belterex.Catalog.Calsaza.LookEditor.Views;
using Belterex.Catalog.Calsaza.LookRenderer.Signals;
using Belterex.Catalog.Calsaza.LookRenderer.Views;
using Belterex.Catalog.Calsaza.NavigationBar.Views;
using Belterex.Catalog.Calsaza.ProductSelection.Views;
using Belterex.Catalog.Calsaza.Slideshow.Views;
using Belterex.Catalog.Calsaza.TapToStart.Views;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class SlideshowTests {
		private static void AssertDrawn(LookRendererContext renderer, LookContext look) {
			Assert.Same(look, renderer.Look);
			Assert.All(look.Layers, layer => Assert.NotNull(layer.Parts[0].Mesh));
		}

		[Fact]
		public void LookRendererMeshesTheLookBeforeDrawingIt() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				var clothings = run.Root.Context.injectionBinder.GetInstance<ClothingContextService>();
				var look = new LookContext(new[] { clothings.GetContext("shirt-white"), clothings.GetContext("jacket-denim") }, false);
				var texture = new RenderTexture(64, 64, 24);
				LookRendererContext renderer = Object.FindObjectOfType<LookRendererView>().Context;

				run.Root.Context.injectionBinder.GetInstance<RenderLookSignal>().Dispatch(new RenderLookParams { Look = look, TargetTexture = texture });
				// Right after the dispatch the renderer holds no look yet; it takes one only once
				// frames have run.
				Assert.Null(renderer.Look);
				run.RunUntil(() => renderer.Look != null);

				AssertDrawn(renderer, look);
				Assert.Same(texture, renderer.TargetTexture);
				// Preparing the look also gives its first layer a stretch value.
				Assert.NotNull(look.Layers[0].Stretch);
			}
		}

		[Fact]
		public void SlideshowRendersLooksInTurnAndACategoryOpensTheDesigner() {
			using (var run = new ProgramRun()) {
				// The slideshow flag is set on the scene's settings holder before the database
				// config and catalog server are provided.
				Object.FindObjectOfType<ApplicationSettingsHolder>().DesignerSettings.StartWithSlideshow = true;
				run.WriteDatabaseConfig();
				run.StartCatalogServer();
				TapToStartView tap = null;
				// The assignment inside the condition keeps the view found on the frame where the
				// loop stops.
				run.RunUntil(() => (tap = Object.FindObjectOfType<TapToStartView>()) != null);
				tap.Context.DoContinue();
				SlideshowView slideshow = null;
				// The view alone is not enough; its Context must be set as well before it is used
				// below.
				run.RunUntil(() => (slideshow = Object.FindObjectOfType<SlideshowView>()) != null && slideshow.Context != null);
				LookRendererContext renderer = Object.FindObjectOfType<LookRendererView>().Context;
				run.RunUntil(() => renderer.Look != null);
				LookContext first = renderer.Look;
				AssertDrawn(renderer, first);
				Assert.Same(slideshow.LookTexture, renderer.TargetTexture);
				// One frame spanning the slide's whole duration moves past the first look, and the
				// loop then waits for the renderer to take a different one.
				Engine.RunFrame(slideshow.LookDuration);
				run.RunUntil(() => renderer.Look != first);
				AssertDrawn(renderer, renderer.Look);
				// The designer is not open while the slideshow runs.
				Assert.Null(Object.FindObjectOfType<DesignerView>());

				Object.FindObjectOfType<NavigationBarView>().Context.DoToggleCategorySelection();
				// Opening the category selection hides the slideshow's call to action.
				Assert.False(slideshow.Context.IsCallToActionVisible);
				CategorySelectionContext categories = Object.FindObjectOfType<CategorySelectionView>().Context;
				categories.CategoryButtons.Single(button => button.Category.Identifier == "dresses").DoSelect();
				run.RunUntil(() => Object.FindObjectOfType<DesignerView>() != null);
				// Extra frames pass before the slideshow's removal is checked.
				run.RunFrames(5);

				Assert.Null(Object.FindObjectOfType<SlideshowView>());
				var products = Object.FindObjectOfType<ProductSelectionView>().Context;
				// Only the dresses category's product is listed, and the selection service holds
				// that category.
				Assert.Equal(new[] { "dress-yellow" }, products.Buttons.Select(button => ((ClothingContext)button.Product).Identifier));
				Assert.Equal("dresses", run.Root.Context.injectionBinder.GetInstance<ClothingSelectionService>().SelectedCategory.Identifier);
				Object.FindObjectOfType<LookEditorView>().Context.DoClearClothing();
				Assert.Empty(run.Errors);
			}
		}
	}
}
