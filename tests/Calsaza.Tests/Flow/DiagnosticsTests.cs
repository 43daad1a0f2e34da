/*
 * Checks the designer's diagnostic outputs against a running program. The error banner's timing is
 * driven by frame deltas. Lunar console actions that print version, look and cache info, and that
 * cache every clothing, are invoked by name. The look editor's network state is checked as
 * garments change, and a core category picker is assembled by hand, as a scene would hold it, and
 * then driven. Every test opens the designer first through DesignerTests.OpenDesigner.
 */
using System.Linq;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Calsaza.LookEditor.Views;
using Belterex.Catalog.Core.ClothingCategories.Network;
using Belterex.Catalog.Core.ClothingCategories.Views;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Errors.Signals;
using Belterex.Catalog.Core.Errors.Views;
using Belterex.Catalog.Core.LookEditor.Network;
using Belterex.Catalog.Core.Looks.Services;
using LunarConsolePlugin;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class DiagnosticsTests {
		/// <summary>
		/// Dispatches ClothingSelectedSignal once for each id, in order, then runs a fixed 20
		/// frames. Unlike DressingTests.Dress, it does not wait for the layers to finish loading.
		/// </summary>
		private static void Dress(ProgramRun run, params string[] clothingIds) {
			var injector = run.Root.Context.injectionBinder;
			foreach (string clothingId in clothingIds) {
				injector.GetInstance<ClothingSelectedSignal>().Dispatch(injector.GetInstance<ClothingContextService>().GetContext(clothingId));
			}
			run.RunFrames(20);
		}

		[Fact]
		public void ErrorBannerShowsTheNewestErrorForItsDisplayTime() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				var errors = run.Root.Context.injectionBinder.GetInstance<DesignerErrorSignal>();
				DesignerErrorContext banner = Object.FindObjectOfType<DesignerErrorView>().Context;
				// The banner's camera transform is bound to the scene object named CameraRig.
				Assert.Equal("CameraRig", banner.CameraTransform.name);

				// The first error shows at once. With the deltas below, the second error replaces
				// it after 4 s and is still shown 7 s later, then cleared 4 s after that. So the
				// display time counts from the newest error, and it is longer than 7 s but no more
				// than 11 s.
				errors.Dispatch("Catalog unreachable");
				Assert.Equal("Catalog unreachable", banner.Error);
				Engine.RunFrame(4f);
				errors.Dispatch("Order not sent");
				Engine.RunFrame(7f);
				Assert.Equal("Order not sent", banner.Error);
				Engine.RunFrame(4f);
				Assert.Null(banner.Error);
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void ConsoleActionsPrintVersionCacheAllClothingsAndPrintTheCache() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				Dress(run, "shirt-white");

				// Each action is looked up by its registered name, and a true result is asserted
				// before its log output is checked.
				Assert.True(LunarConsole.InvokeAction("Print version info"));
				Assert.Contains(string.Format("Version: {0}; Identifier: {1}; ", Application.version, Application.identifier), run.Log);
				Assert.True(LunarConsole.InvokeAction("Look - Print current look info"));
				// The look info lists each garment followed by its category in parentheses.
				Assert.Contains("Current look:\nshirt-white (tops/shirts)", run.Log);
				Assert.True(LunarConsole.InvokeAction("Database - Cache all clothings"));
				// Caching runs over several frames, so the test waits for the summary line. Each
				// of the nine clothings must then have exactly one "Updated asset bundle" line
				// ending in its bundle path, so no bundle was updated twice.
				run.RunUntil(() => run.Log.Contains("Cached 9 clothings"));
				foreach (string clothing in new[] { "dress-yellow", "jacket-denim", "jeans-blue", "shirt-blue", "shirt-white", "skirt-green", "sweater-grey", "trousers-black", "tshirt-red" }) {
					Assert.Single(run.Log, line => line.StartsWith("Updated asset bundle") && line.Contains("/AssetBundles/" + clothing + "'"));
				}
				Assert.True(LunarConsole.InvokeAction("Database - Print cached clothing visualizations"));
				Assert.Contains(run.Log, line => line.StartsWith("Cached clothing visualization with ") && line.EndsWith("(Texture: True)"));
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void LookNetworkStateListsTheDressedGarmentsAsTheyChange() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				LookEditorNetworkState state = Object.FindObjectOfType<LookEditorNetworkView>().State;
				// The network view and the look editor view share this one state object.
				Assert.Same(state, Object.FindObjectOfType<LookEditorView>().NetworkState);

				Dress(run, "shirt-white", "trousers-black");
				Assert.Equal(new[] { "shirt-white", "trousers-black" }, state.Clothings);
				// tshirt-red replaces shirt-white: the shirt drops out of the list, and the new
				// top comes after the trousers.
				Dress(run, "tshirt-red");
				Assert.Equal(new[] { "trousers-black", "tshirt-red" }, state.Clothings);
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void CorePickerChangesTheCategoryAndItsNetworkState() {
			using (var run = new ProgramRun()) {
				DesignerTests.OpenDesigner(run);
				// Where a scene would hold the picker: its view beside its network view and state.
				var picker = new GameObject("ClothingCategorySelection");
				// The object stays inactive while its components are added and wired, so their
				// setup, which runs when the object is activated, already sees the network state.
				picker.SetActive(false);
				var view = picker.AddComponent<ClothingCategorySelectionView>();
				var state = picker.AddComponent<ClothingCategorySelectionNetworkState>();
				// The chained assignment gives the network view's State and the picker view's
				// NetworkState the same object.
				view.NetworkState = picker.AddComponent<ClothingCategorySelectionNetworkView>().State = state;
				picker.SetActive(true);
				run.RunFrames(2);
				Assert.True(view.Context.CanChangeSelectedCategory);

				// The dresses button sits on the second category page, at index 1.
				view.Context.CategoryPages[1].CategoryButtons.Single(button => button.Category.Identifier == "dresses").DoSelect();
				run.RunFrames(5);
				Assert.Equal("dresses", state.SelectedCategory);
				Assert.Equal("dresses", run.Root.Context.injectionBinder.GetInstance<ClothingSelectionService>().SelectedCategory.Identifier);
				Assert.Empty(run.Errors);
			}
		}
	}
}
