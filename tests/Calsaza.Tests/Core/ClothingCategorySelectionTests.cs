/*
 * Tests the category selection parts. It serializes the networked selected-category state through
 * NetworkWriter and reads it back with NetworkReader. It also checks IsTopWearProvider bound to a
 * layer context that has no clothing, and the paged category picker's navigation and change
 * events.
 */
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.ClothingCategories.Network;
using Belterex.Catalog.Core.ClothingCategories.Providers;
using Belterex.Catalog.Core.ClothingCategories.Views;
using Belterex.Catalog.Core.Looks.Contexts;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	public class ClothingCategorySelectionTests {
		private static ClothingCategorySelectionNetworkState NewState() {
			return new GameObject("State").AddComponent<ClothingCategorySelectionNetworkState>();
		}

		[Fact]
		public void CategoryStateRoundTripsInFullAndAsChanges() {
			var sent = NewState();
			sent.NetworkSelectedCategory = "dresses";
			var received = NewState();
			var changes = new List<string>();
			received.SelectedCategoryChanged += changes.Add;

			var full = new NetworkWriter();
			Assert.True(sent.OnSerialize(full, true));
			received.OnDeserialize(new NetworkReader(full), true);
			Assert.Equal("dresses", received.SelectedCategory);

			var delta = new NetworkWriter();
			// This is still true because the category set above has not been cleared from the
			// dirty bits. After ClearAllDirtyBits the same call writes nothing and returns false.
			Assert.True(sent.OnSerialize(delta, false));
			received.OnDeserialize(new NetworkReader(delta), false);
			sent.ClearAllDirtyBits();
			var unchanged = new NetworkWriter();
			Assert.False(sent.OnSerialize(unchanged, false));
			received.OnDeserialize(new NetworkReader(unchanged), false);
			// Only one change is expected across the three reads, although "dresses" arrives in
			// both the full payload and the delta payload.
			Assert.Equal(new[] { "dresses" }, changes);
		}

		[Fact]
		public void TopWearIsFalseWhileNoClothingIsBound() {
			var layer = new GameObject("Layer");
			layer.SetActive(false);
			layer.AddComponent<ContextHolder>().Context = new LookLayerContext(null, 0);
			var provider = layer.AddComponent<IsTopWearProvider>();
			provider.Clothing = new DataBinding { Path = "Clothing" };
			layer.SetActive(true);

			Assert.Equal(false, provider.Value);
		}

		[Fact]
		public void PickerPagesSixCategoriesAndWrapsCategoriesButNotPages() {
			var categories = Enumerable.Range(0, 13).Select(i => new ClothingCategoryContext { Identifier = "c" + i }).ToList();
			var picker = new ClothingCategorySelectionContext(categories, -1);
			int changes = 0;
			picker.CategoryChanged += () => changes++;

			// The 13 categories fall into pages of six: 6 + 6 + 1.
			Assert.Equal(new[] { 6, 6, 1 }, picker.CategoryPages.Select(page => page.CategoryButtons.Count));
			Assert.False(picker.PageSelection.HasPrevItem);
			// Page navigation stops at the ends: prev on the first page keeps page 0, and the
			// third next from page 0 keeps page 2.
			picker.PageSelection.DoSelectPrev();
			Assert.Same(picker.CategoryPages[0], picker.SelectedPage);
			picker.PageSelection.DoSelectNext();
			picker.PageSelection.DoSelectNext();
			picker.PageSelection.DoSelectNext();
			Assert.Same(picker.CategoryPages[2], picker.SelectedPage);
			Assert.False(picker.PageSelection.HasNextItem);

			// Category navigation wraps instead. From the initial index -1, prev lands on c11;
			// then next gives c12, and the next one wraps to c0.
			picker.DoSelectPrevCategory();
			Assert.Equal("c11", picker.SelectedCategory.Identifier);
			picker.DoSelectNextCategory();
			picker.DoSelectNextCategory();
			Assert.Equal("c0", picker.SelectedCategory.Identifier);
			// The third page holds only c12, so its first button selects it.
			picker.SelectedPage.CategoryButtons[0].DoSelect();
			Assert.Equal("c12", picker.SelectedCategory.Identifier);
			// Four matches the four category selections, so the page moves are expected to raise
			// no CategoryChanged.
			Assert.Equal(4, changes);
		}
	}
}
