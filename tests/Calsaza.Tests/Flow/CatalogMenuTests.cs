/*
 * Runs the program end to end through the catalog menu. It opens and cancels the menu, picks a
 * category and sub-category to fill the product list, narrows list and categories with filters,
 * and puts listed garments on the model. One test builds a FilterControlView by hand to check that
 * it instantiates the control mapped to its settings type. Products, Listed and Shown read the
 * current product list context, the identifiers of its garments and the identifiers of category
 * buttons.
 */
using System.Linq;
using Belterex.Catalog.Calsaza.CategorySelection.Views;
using Belterex.Catalog.Calsaza.Filters.Views;
using Belterex.Catalog.Calsaza.Filters.Views.Settings;
using Belterex.Catalog.Calsaza.NavigationBar.Views;
using Belterex.Catalog.Calsaza.OutfitMenu.Views;
using Belterex.Catalog.Calsaza.ProductSelection.Signals;
using Belterex.Catalog.Calsaza.ProductSelection.Views;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Looks.Services;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class CatalogMenuTests {
		private static ProductSelectionContext Products() {
			return Object.FindObjectOfType<ProductSelectionView>().Context;
		}

		private static string[] Listed() {
			return Products().Buttons.Select(button => ((ClothingContext)button.Product).Identifier).ToArray();
		}

		private static string[] Shown(System.Collections.Generic.IEnumerable<CategoryButtonContext> buttons) {
			return buttons.Select(button => button.Category.Identifier).ToArray();
		}

		/// <summary>Opens the catalog from the navigation bar and picks bottoms, then trousers.</summary>
		private static void OpenTrousers(ProgramRun run) {
			DressingTests.Context<NavigationBarContext>().DoToggleCategorySelection();
			var categories = DressingTests.Context<CategorySelectionContext>();
			categories.CategoryButtons.Single(button => button.Category.Identifier == "bottoms").DoSelect();
			categories.SubCategoryButtons.Single(button => button.Category.Identifier == "bottoms/trousers").DoSelect();
			// Three frames run first, then the wait covers every product button finishing its
			// load, so callers see a fully loaded list.
			run.RunFrames(3);
			run.RunUntil(() => Products().Buttons.All(button => !button.IsLoading));
		}

		[Fact]
		public void CatalogMenuOpensACategorysGarments() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				var menu = DressingTests.Context<CatalogMenuContext>();
				var categories = DressingTests.Context<CategorySelectionContext>();
				DressingTests.Context<NavigationBarContext>().DoToggleCategorySelection();
				Assert.True(menu.IsVisible);
				menu.DoCancel();
				Assert.False(menu.IsVisible);

				OpenTrousers(run);

				// Choosing a sub-category also closes the menu.
				Assert.False(menu.IsVisible);
				Assert.Equal(new[] { "tops", "bottoms", "dresses" }, Shown(categories.CategoryButtons));
				Assert.Equal(new[] { "bottoms/trousers", "bottoms/skirts" }, Shown(categories.SubCategoryButtons));
				Assert.Equal(new[] { "jeans-blue", "trousers-black" }, Listed());
				Assert.All(Products().Buttons, button => Assert.NotNull(button.Thumbnail.Texture));
				Assert.Equal("bottoms/trousers", run.Root.Context.injectionBinder.GetInstance<ClothingSelectionService>().SelectedCategory.Identifier);
				Assert.Empty(run.Errors);

				DressingTests.Context<OutfitMenuContext>().DoShowBookmarks();
				run.RunFrames(3);
				categories.CategoryButtons.Single(button => button.Category.Identifier == "bottoms").DoSelect();
				// After switching to the bookmark list, selecting bottoms again leaves no
				// sub-category selected.
				Assert.DoesNotContain(categories.SubCategoryButtons, button => button.IsSelected);
			}
		}

		[Fact]
		public void FiltersNarrowTheListAndTheCategories() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				OpenTrousers(run);
				var menu = DressingTests.Context<CatalogMenuContext>();
				var categories = DressingTests.Context<CategorySelectionContext>();
				menu.DoOpenFilterMenu();
				var filterMenu = DressingTests.Context<FilterMenuContext>();
				Assert.True(filterMenu.IsVisible);
				Assert.Equal(new[] { "Preis", "Farbe", "Material" }, filterMenu.Filters.Select(filter => filter.Name));

				var price = (PriceFilterContext)filterMenu.Filters[0].Settings;
				// Both ratios come from one formula applied to the prices 60 and 70. The expected
				// list keeps jeans-blue and drops trousers-black.
				price.RatioMin = (60f - 14.5f) / 74.5f;
				price.RatioMax = (70f - 14.5f) / 74.5f;
				filterMenu.DoApplyFilters();
				Assert.Equal(new[] { "jeans-blue" }, Listed());
				// Categories left without any garment are hidden too, so only bottoms remains.
				Assert.Equal(new[] { "bottoms" }, Shown(categories.CategoryButtons));
				Assert.True(menu.AnyFiltersActive);
				Assert.False(filterMenu.IsVisible);

				menu.DoOpenFilterMenu();
				var colors = (ColorFilterSettingsContext)filterMenu.Filters[1].Settings;
				// The button color is compared as Color32 so its float channels match as bytes.
				// Choosing this color on top of the price range leaves no garment and no category.
				colors.ColorButtons.Single(button => ((Color32)button.Color).Equals(new Color32(245, 245, 245, 255))).ToggleSelectedState();
				filterMenu.DoApplyFilters();
				Assert.Empty(Listed());
				Assert.Empty(categories.CategoryButtons);

				menu.DoOpenFilterMenu();
				// Clearing takes effect at once, without DoApplyFilters, and brings back the full
				// list and all categories.
				filterMenu.DoClearFilters();
				Assert.Equal(new[] { "jeans-blue", "trousers-black" }, Listed());
				Assert.Equal(new[] { "tops", "bottoms", "dresses" }, Shown(categories.CategoryButtons));
				Assert.False(menu.AnyFiltersActive);
			}
		}

		[Fact]
		public void FilterControlShowsTheControlMappedToItsSettings() {
			// Each mapping pairs a settings type's full name with a prefab. Both a color and a
			// price entry are given, so the test shows the price entry is the one picked.
			var mappings = ScriptableObject.CreateInstance<FilterSettingsControlMappings>();
			foreach (var type in new[] { typeof(ColorFilterSettingsContext), typeof(PriceFilterContext) }) {
				mappings.FilterSettingsControls.Add(new FilterSettingsControlMappings.FilterSettingsControl { FilterSettingsTypeString = type.FullName, Prefab = new GameObject(type.Name) });
			}
			var view = new GameObject("FilterControl").AddComponent<FilterControlView>();
			view.FilterSettingsControlMappings = mappings;
			view.FilterSettingsAnchor = new GameObject("Anchor").transform;
			var settings = new PriceFilterContext(new Belterex.Catalog.Core.Filters.Checks.PriceFilterCheck());

			view.Context = new FilterControlContext("Preis", settings);

			var control = view.FilterSettingsAnchor.GetComponentInChildren<ContextHolder>();
			// Unity names instantiated copies after their prefab with a suffix, hence StartsWith.
			// The control under the anchor holds the very settings object that was passed in.
			Assert.StartsWith("PriceFilterContext", control.name);
			Assert.Same(settings, control.Context);
		}

		[Fact]
		public void ProductListPutsGarmentsOnTheModel() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				// With the catalog server disposed, the trousers button fails to load.
				run.CatalogServer.Dispose();
				OpenTrousers(run);
				var trousers = Products().Buttons[1];
				Assert.True(trousers.HasLoadingFailed);

				run.StartCatalogServer();
				// After the restart this select reloads the failed button, and the following
				// select puts the trousers on the model.
				trousers.DoSelect();
				run.RunUntil(() => !trousers.IsLoading);
				Assert.NotNull(trousers.Thumbnail);

				trousers.DoSelect();
				var look = run.Root.Context.injectionBinder.GetInstance<ClothingSelectionService>().Look;
				// The trousers are put on at layer index 2.
				Assert.Equal(new[] { "trousers-black@2" }, look.Layers.Select(layer => layer.Clothing.Identifier + "@" + layer.Index));
				// Next from the last listed garment wraps to jeans-blue, and previous wraps back.
				// Each replaces the garment at the same layer index.
				Products().DoSelectNextClothing();
				Assert.Equal(new[] { "jeans-blue@2" }, look.Layers.Select(layer => layer.Clothing.Identifier + "@" + layer.Index));
				Products().DoSelectPrevClothing();
				Assert.Equal(new[] { "trousers-black@2" }, look.Layers.Select(layer => layer.Clothing.Identifier + "@" + layer.Index));

				var injector = run.Root.Context.injectionBinder;
				var skirt = new ClothingSelectionButtonContext(injector.GetInstance<ClothingContextService>().GetContext("skirt-green"));
				// A button added through the signal is appended to the end of the list.
				injector.GetInstance<AddProductSelectionButtonSignal>().Dispatch(new AddProductSelectionButtonParams { Product = skirt });
				Assert.Same(skirt, Products().Buttons.Last());
				// These last dispatches, made after the list is closed, have no assertion; the
				// test only needs them to finish without an exception.
				injector.GetInstance<CloseProductSelectionSignal>().Dispatch();
				injector.GetInstance<AddProductSelectionButtonSignal>().Dispatch(new AddProductSelectionButtonParams { Product = skirt });
				injector.GetInstance<RemoveProductSelectionButtonSignal>().Dispatch(button => button == skirt);
			}
		}
	}
}
