/*
 * Puts garments on in the running designer and checks how the look, the layer stack and the
 * details panel respond. Dress dispatches the selections and waits until the look and every layer
 * have finished loading. Layers reduces a look to its garment identifiers in layer order. Context
 * finds any bound view context by type through reflection. LayerButtonItem builds the drag bars a
 * layer button needs, as a scene list would. The tests cover layering, contours, meshes, failed
 * and repeated loads, gallery stepping, colour variants, the shop link, price tags, picks from the
 * look editor, and removing a garment by dragging.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Belterex.Catalog.Calsaza.CategorySelection.Views;
using Belterex.Catalog.Calsaza.ClothingColorSelection.Views;
using Belterex.Catalog.Calsaza.ClothingDetails.Views;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Calsaza.LayerStack.Views;
using Belterex.Catalog.Calsaza.LookEditor.Views;
using Belterex.Catalog.Calsaza.LookPriceTags.Views;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Models;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.LookEditor.Views;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using Newtonsoft.Json.Linq;
using Slash.Unity.GestureInput.Dragging;
using Slash.Unity.GestureInput.Gestures.Drag;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class DressingTests {
		/// <summary>Opens the designer and puts the garments on as the product list does, waiting until they are loaded.</summary>
		public static LookContext Dress(ProgramRun run, params string[] garments) {
			var injector = run.Root.Context.injectionBinder;
			var clothings = injector.GetInstance<ClothingContextService>();
			foreach (string garment in garments) {
				injector.GetInstance<ClothingSelectedSignal>().Dispatch(clothings.GetContext(garment));
			}
			LookContext look = injector.GetInstance<ClothingSelectionService>().Look;
			run.RunUntil(() => !look.IsLoading && look.Layers.All(layer => !layer.IsLoading));
			return look;
		}

		/// <summary>
		/// Returns identifiers in the look's layer order, which is the order every test asserts.
		/// </summary>
		private static string[] Layers(LookContext look) {
			return look.Layers.Select(layer => layer.Clothing.Identifier).ToArray();
		}

		/// <summary>
		/// Checks every MonoBehaviour found, reads any property named Context through reflection,
		/// and returns the first value that is a T. Views without that property, or with a null
		/// context, are skipped by OfType. If no view has a context of type T, First throws.
		/// </summary>
		internal static T Context<T>() where T : class {
			return Object.FindObjectsOfType(typeof(MonoBehaviour)).Select(view => view.GetType().GetProperty("Context")?.GetValue(view)).OfType<T>().First();
		}

		/// <summary>The layer stack's item for a button, as the scene's list would create it: the button
		/// view with its colour bar and its removal bar, each on a dragger.</summary>
		private static LayerButtonView LayerButtonItem(LayerButtonContext button) {
			// The item is inactive while it is assembled, so its views are enabled only after
			// their contexts and draggers are set.
			var item = new GameObject("LayerButton");
			item.SetActive(false);
			var view = item.AddComponent<LayerButtonView>();
			view.Context = button;
			view.ColorSelection = new GameObject("ColorSelection").AddComponent<ClothingColorSelectionView>();
			view.ColorSelection.Context = button.ClothingColorSelection;
			view.ColorSelection.Dragger = view.ColorSelection.gameObject.AddComponent<TransformHorizontalDragger>();
			view.ColorSelection.Dragger.DragRoot = new GameObject("ColorBar").transform;
			// The colour bar starts at its minimum of -100 within a range of -100 to 100. The
			// removal bar has only a minimum of -100, and its AutoTweenDragger moves it after a
			// release.
			view.ColorSelection.Dragger.DragRoot.localPosition = new Vector3(-100, 0, 0);
			view.ColorSelection.Dragger.MinPosition = -100;
			view.ColorSelection.Dragger.MaxPosition = 100;
			view.Removal = new GameObject("Removal").AddComponent<ClothingRemovalView>();
			view.Removal.Context = button.ClothingRemoval;
			view.Removal.Dragger = view.Removal.gameObject.AddComponent<TransformHorizontalDragger>();
			view.Removal.Dragger.DragRoot = new GameObject("Bar").transform;
			view.Removal.Dragger.MinPosition = -100;
			view.Removal.gameObject.AddComponent<AutoTweenDragger>().Target = view.Removal.Dragger;
			foreach (var part in new Component[] { view.ColorSelection, view.Removal }) {
				part.transform.SetParent(item.transform);
			}
			item.SetActive(true);
			return view;
		}

		[Fact]
		public void GarmentsAreLayeredSolvedClippedAndMeshed() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				LookContext look = Dress(run, "shirt-white", "jacket-denim");

				// The jacket comes first even though the shirt was picked first. The jacket has no
				// parent layer, and the shirt hangs from the jacket.
				Assert.Equal(new[] { "jacket-denim", "shirt-white" }, Layers(look));
				var jacket = look.Layers[0];
				var shirt = look.Layers[1];
				Assert.Null(jacket.ParentLayer);
				Assert.Same(jacket, shirt.ParentLayer);
				// The jacket's two parts draw at sorting orders 5 and -5, front first.
				Assert.Equal(new[] { 5, -5 }, jacket.Parts.Select(part => part.SortingOrder));
				Assert.All(look.Layers.SelectMany(layer => layer.Parts), part => Assert.NotNull(part.Texture));
				Assert.NotNull(jacket.Transition);
				Assert.NotNull(jacket.Stretch);
				var front = jacket.Parts[0];
				// Stretching moves the jacket front's contour away from its initial one. The
				// jacket's cage is the very same contour object, while the shirt torso's cage has
				// a different point count from its stretch contour.
				Assert.NotEqual(front.InitialContour.Cycles[0].Points, front.StretchContour.Cycles[0].Points);
				Assert.Same(front.StretchContour, front.CageContour);
				var torso = shirt.Parts[0];
				Assert.NotEqual(torso.StretchContour.Cycles[0].Points.Count, torso.CageContour.Cycles[0].Points.Count);
				// The shirt's second part has no mesh. Every part that does have one must have one
				// UV per vertex and at least one triangle.
				Assert.Null(shirt.Parts[1].Mesh);
				Assert.All(look.Layers.SelectMany(layer => layer.Parts).Where(part => part.Mesh != null), part => {
					Assert.Equal(part.Mesh.vertices.Length, part.Mesh.uv.Length);
					Assert.NotEmpty(part.Mesh.triangles);
				});

				// The t-shirt takes the shirt's place under the jacket instead of being added as a
				// third layer.
				Dress(run, "tshirt-red");
				Assert.Equal(new[] { "jacket-denim", "tshirt-red" }, Layers(look));
				Assert.Empty(run.Errors);
			}
		}
		[Fact]
		public void GarmentWithoutAContourFailsToLoad() {
			using (var run = new ProgramRun()) {
				string catalog = run.CopyCatalog();
				// With the contour file gone, the layer ends in a failed state instead of staying
				// in loading, which is what lets Dress return.
				File.Delete(Path.Combine(catalog, "tshirt-red", "base_contour.txt"));
				DesignerTests.OpenDesigner(run, catalog);
				LookContext look = Dress(run, "tshirt-red");

				Assert.True(look.Layers.Single().HasLoadingFailed);
			}
		}

		[Fact]
		public void GarmentLoadedTwiceAtOnceUnloadsItsBundleOnceDropped() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				var injector = run.Root.Context.injectionBinder;
				var service = injector.GetInstance<IClothingVisualizationService>();
				Clothing skirt = injector.GetInstance<ClothingContextService>().GetContext("skirt-green").Config;
				// NoInlining on LoadTwice keeps the list and the visualizations it holds out of
				// this frame, so the collection that follows can reclaim them and leave only the
				// texture reachable.
				Texture texture = LoadTwice(run, service, skirt);
				System.GC.Collect();
				System.GC.WaitForPendingFinalizers();

				// The next load finds the dropped visualization and gives back its bundle reference.
				service.LoadClothingVisualization(skirt, null, null);
				run.RunFrames(2);

				// A plain == is used instead of Assert.Null because Unity's equality reports a
				// destroyed texture as null while the reference itself is still set.
				Assert.True(texture == null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Texture LoadTwice(ProgramRun run, IClothingVisualizationService service, Clothing clothing) {
			var loaded = new List<ClothingVisualization>();
			// Both loads start before either one finishes, so the service handles two requests for
			// the same clothing at the same time.
			service.LoadClothingVisualization(clothing, loaded.Add, null);
			service.LoadClothingVisualization(clothing, loaded.Add, null);
			run.RunUntil(() => loaded.Count == 2);
			return loaded[0].Texture;
		}

		[Fact]
		public void DetailsStepThroughNoGalleryOfAGarmentWithoutOne() {
			using (var run = new ProgramRun()) {
				string catalog = run.CopyCatalog();
				string metaData = Path.Combine(catalog, "database", "tshirt-red", "MetaData.json");
				var json = JObject.Parse(File.ReadAllText(metaData));
				// Without GalleryImages in the copied metadata, stepping forward and back must
				// leave the selection null and log no error.
				json.Remove("GalleryImages");
				File.WriteAllText(metaData, json.ToString());
				DesignerTests.OpenDesigner(run, catalog);
				Dress(run, "tshirt-red");
				Context<LayerStackContext>().LayerButtons[0].DoSelect();
				var details = Context<ClothingDetailsContext>();

				details.DoSelectNextImage();
				details.DoSelectPrevImage();

				Assert.Null(details.SelectedGalleryImage);
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void LayerStackFollowsTheLookAndReloadsAFailedLayer() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				LookContext look = Dress(run, "shirt-white", "jacket-denim");
				var stack = Context<LayerStackContext>();
				Assert.Equal(Layers(look), stack.LayerButtons.Select(button => button.Clothing.Identifier));
				// Thumbnails arrive over later frames, so the test waits for all of them before
				// using the buttons.
				run.RunUntil(() => stack.LayerButtons.All(button => button.Thumbnail != null));
				var shirtButton = stack.LayerButtons[1];
				Assert.Equal("shirt-white", shirtButton.ClothingColorSelection.Clothing?.Identifier);

				// Gaining focus highlights the button's garment in the look editor, and losing
				// focus clears the highlight.
				shirtButton.DoFocusGained();
				Assert.Equal("shirt-white", Context<LookEditorContext>().HighlightClothing.Identifier);
				shirtButton.DoFocusLost();
				Assert.Null(Context<LookEditorContext>().HighlightClothing);

				shirtButton.DoSelect();
				Assert.Equal("shirt-white", Context<ClothingDetailsContext>().Clothing.Identifier);

				// The button gets its bar views before its colour variant is picked.
				LayerButtonItem(shirtButton);
				// Picking shirt-blue swaps it into the shirt's place in the look, and the same
				// button then shows the new garment.
				shirtButton.ClothingColorSelection.Variants.Single(variant => variant.Clothing.Identifier == "shirt-blue").DoSelect();
				run.RunUntil(() => !look.IsLoading);
				Assert.Equal(new[] { "jacket-denim", "shirt-blue" }, Layers(look));
				Assert.Equal("shirt-blue", shirtButton.Clothing.Identifier);

				// With the server gone, the trousers' layer fails to load. Selecting its button
				// after the server is restarted loads the layer again.
				run.CatalogServer.Dispose();
				Dress(run, "trousers-black");
				var trousersButton = stack.LayerButtons.Single(button => button.Clothing.Identifier == "trousers-black");
				Assert.True(trousersButton.Layer.HasLoadingFailed);
				run.StartCatalogServer();
				trousersButton.DoSelect();
				run.RunUntil(() => !trousersButton.Layer.IsLoading);
				Assert.False(trousersButton.Layer.HasLoadingFailed);
				Assert.NotEmpty(trousersButton.Layer.Parts);
			}
		}

		[Fact]
		public void DetailsShowGalleryShopVariantsAndRemove() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				LookContext look = Dress(run, "shirt-white", "jacket-denim");
				var stack = Context<LayerStackContext>();
				// The shirt is shown first and then the jacket. After the jacket's gallery has
				// loaded and 30 more frames have run, the shirt's gallery textures are null again.
				stack.LayerButtons[1].DoSelect();
				var shirtGallery = Context<ClothingDetailsContext>().Clothing.Gallery.Images;
				stack.LayerButtons[0].DoSelect();
				var jacketGallery = Context<ClothingDetailsContext>().Clothing.Gallery.Images;
				run.RunUntil(() => jacketGallery.All(image => image.Texture != null));
				run.RunFrames(30);
				Assert.All(shirtGallery, image => Assert.Null(image.Texture));

				stack.LayerButtons[1].DoSelect();
				var details = Context<ClothingDetailsContext>();
				var gallery = details.Clothing.Gallery.Images;
				run.RunUntil(() => gallery.All(image => image.Texture != null));
				Assert.Same(gallery[0], details.SelectedGalleryImage);
				// Stepping next and previous, and tapping an image button, each move the selection
				// between the first two images.
				details.DoSelectNextImage();
				Assert.Same(gallery[1], details.SelectedGalleryImage);
				details.DoSelectPrevImage();
				Assert.Same(gallery[0], details.SelectedGalleryImage);
				details.GalleryImageSelection.ImageButtons[1].DoSelect();
				Assert.Same(gallery[1], details.SelectedGalleryImage);

				details.DoVisitShopSite();
				Assert.Equal(details.Clothing.Config.Url, Application.OpenedUrls.Last());
				Object.FindObjectOfType<ClothingDetailsView>().ToggleProductInfo();
				Assert.True(details.IsProductInfoVisible);

				var priceTags = Context<LookPriceTagsContext>();
				details.Variants.Single(variant => variant.Clothing.Identifier == "shirt-blue").DoSelect();
				run.RunUntil(() => !look.IsLoading);
				Assert.Equal("shirt-blue", details.Clothing.Identifier);
				Assert.Equal(new[] { "jacket-denim", "shirt-blue" }, Layers(look));
				// The tags are sorted because only their set of garments is checked here, not
				// their order.
				Assert.Equal(new[] { "jacket-denim", "shirt-blue" }, priceTags.PriceTags.Select(tag => tag.Clothing.Identifier).OrderBy(id => id));

				// Removing from the details panel updates the look and the price tags straight
				// away, without running frames.
				details.DoRemoveClothing();
				Assert.Equal(new[] { "jacket-denim" }, Layers(look));
				Assert.Equal(new[] { "jacket-denim" }, priceTags.PriceTags.Select(tag => tag.Clothing.Identifier));
				bool shown = priceTags.ShowPriceTags;
				priceTags.DoTogglePriceTags();
				Assert.NotEqual(shown, priceTags.ShowPriceTags);
				Assert.Empty(run.Errors);
			}
		}
		[Fact]
		public void LookEditorPutsOnAGarmentBeforeAnyLookExists() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				var selection = run.Root.Context.injectionBinder.GetInstance<ClothingSelectionService>();
				// No look exists before the first pick. Picking the first available dress creates
				// the look with that dress as its only layer.
				Assert.Null(selection.Look);
				Context<CategorySelectionContext>().CategoryButtons.Single(button => button.Category.Identifier == "dresses").DoSelect();

				Context<LookEditorContext>().DoSelectClothing(selection.AvailableClothings[0]);
				Assert.Equal(0, selection.SelectionIndex);
				run.RunUntil(() => selection.Look.Layers.All(layer => !layer.IsLoading));
				Assert.Equal(new[] { "dress-yellow" }, Layers(selection.Look));
				Assert.Empty(run.Errors);
			}
		}
		[Fact]
		public void LookEditorPickOnASavedTuckedLookKeepsTheTuck() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				// The tucked order is saved first. The tops/jackets sub-category offers a single
				// clothing, and picking it puts the jacket in front while the saved
				// trousers-before-shirt order stays.
				Assert.Equal(new[] { "trousers-black", "shirt-white" }, Layers(Dress(run, "shirt-white", "trousers-black")));
				Context<LookActionsContext>().DoSaveLook();
				var categories = Context<CategorySelectionContext>();
				categories.CategoryButtons.Single(button => button.Category.Identifier == "tops").DoSelect();
				categories.SubCategoryButtons.Single(button => button.Category.Identifier == "tops/jackets").DoSelect();

				var selection = run.Root.Context.injectionBinder.GetInstance<ClothingSelectionService>();
				Context<LookEditorContext>().DoSelectClothing(selection.AvailableClothings.Single());
				Assert.Equal(new[] { "jacket-denim", "trousers-black", "shirt-white" }, Layers(selection.Look));
			}
		}
		[Fact]
		public void DraggingALayerButtonOutRemovesItsGarment() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				LookContext look = Dress(run, "shirt-white", "jacket-denim");
				var button = Context<LayerStackContext>().LayerButtons[1];
				var item = LayerButtonItem(button);
				var bar = item.Removal.Dragger;
				int removals = 0;
				button.ClothingRemoval.Remove += () => ++removals;

				// While the colour bar is being dragged the removal bar is disabled, and it is
				// enabled again once that drag ends.
				item.ColorSelection.Dragger.OnBeginDrag(new BeginDragEventData());
				item.ColorSelection.Dragger.OnDrag(new DragEventData { WorldDelta = new Vector3(30, 0, 0) });
				Assert.False(bar.enabled);
				item.ColorSelection.Dragger.OnEndDrag(new EndDragEventData());
				Assert.True(bar.enabled);

				bar.OnBeginDrag(new BeginDragEventData());
				bar.OnDrag(new DragEventData { WorldDelta = new Vector3(-30, 0, 0) });
				bar.OnEndDrag(new EndDragEventData());
				// A release at -30 stays at -30. Grabbing the bar again three frames later holds
				// it still for 30 frames, and releasing it lets it return to 0 with both layers
				// kept.
				Assert.Equal(-30, bar.Position);
				run.RunFrames(3);
				bar.OnBeginDrag(new BeginDragEventData());
				float held = bar.Position;
				run.RunFrames(30);
				Assert.Equal(held, bar.Position);
				bar.OnEndDrag(new EndDragEventData());
				run.RunUntil(() => bar.Position == 0);
				Assert.Equal(2, look.Layers.Count);

				bar.OnBeginDrag(new BeginDragEventData());
				// A release at -80 removes the shirt at once. The bar then moves to its minimum of
				// -100, and the Remove event fires exactly once.
				bar.OnDrag(new DragEventData { WorldDelta = new Vector3(-80, 0, 0) });
				bar.OnEndDrag(new EndDragEventData());
				Assert.Equal(new[] { "jacket-denim" }, Layers(look));
				run.RunUntil(() => bar.Position == -100);
				Assert.Equal(1, removals);
				var front = look.Layers[0].Parts[0];
				// With the shirt gone the jacket has no stretch, and its front contour is back to
				// its initial one.
				Assert.Null(look.Layers[0].Stretch);
				Assert.Same(front.InitialContour, front.StretchContour);
			}
		}
	}
}
