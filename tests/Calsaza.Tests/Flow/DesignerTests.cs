/*
 * Drives the program from the tap-to-start screen into the designer and checks the designer's
 * state once there. OpenDesigner is the shared entry point that the diagnostics, dressing and
 * gesture tests also use. It writes the database config, starts the catalog server, taps through
 * and returns the designer's context after the scene has settled. The tests cover the tap screen's
 * intro video, how often each module loads, the fullscreen toggle, and the tuck button's effect on
 * the order of the look's layers.
 */
using System.Linq;
using Belterex.Catalog.Calsaza.Application.Configs;
using Belterex.Catalog.Calsaza.CategorySelection.Views;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Calsaza.Designer.Views;
using Belterex.Catalog.Calsaza.IntroVideo.Views;
using Belterex.Catalog.Calsaza.NavigationBar.Views;
using Belterex.Catalog.Calsaza.TapToStart.Views;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Looks.Services;
using Slash.Unity.StrangeIoC.Modules.Signals;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class DesignerTests {
		/// <summary>
		/// Runs frames until any object of type T exists and returns it. Unlike the load-database
		/// helper, this does not wait for the view's Context to be bound.
		/// </summary>
		private static T WaitForView<T>(ProgramRun run) where T : MonoBehaviour {
			T view = null;
			run.RunUntil(() => (view = Object.FindObjectOfType<T>()) != null);
			return view;
		}

		/// <summary>Starts the program with the catalog server, waits for the tap screen and taps it.</summary>
		public static DesignerContext OpenDesigner(ProgramRun run, string catalogPath = null) {
			// The config has to be written before the server starts. When catalogPath is null, the
			// server's default catalog is used.
			run.WriteDatabaseConfig();
			run.StartCatalogServer(catalogPath);
			WaitForView<TapToStartView>(run).Context.DoContinue();
			DesignerContext designer = WaitForView<DesignerView>(run).Context;
			// Five frames let the designer finish setting up after its view first appears.
			run.RunFrames(5);
			return designer;
		}

		[Fact]
		public void TapToStartOpensTheDesigner() {
			using (var run = new ProgramRun()) {
				run.WriteDatabaseConfig();
				run.StartCatalogServer();
				TapToStartView tap = WaitForView<TapToStartView>(run);
				IntroView intro = WaitForView<IntroView>(run);
				int applicationReloads = 0;
				// Counts only the dispatches that load ApplicationModule. Expecting zero shows
				// that leaving the tap screen does not reload the application.
				run.Root.Context.injectionBinder.GetInstance<LoadModuleByTypeSignal>().AddListener(type => applicationReloads += type == typeof(ApplicationModule) ? 1 : 0);
				// The intro video is prepared but paused while the tap screen shows, and it is
				// playing once the screen is tapped.
				Assert.True(intro.VideoPlayer.isPrepared);
				Assert.False(intro.VideoPlayer.isPlaying);

				tap.Context.DoContinue();
				// The second tap is on purpose. The single "Module loaded: DesignerModule" line
				// asserted below shows that a repeated continue does not load the designer twice.
				tap.Context.DoContinue();
				DesignerContext designer = WaitForView<DesignerView>(run).Context;
				run.RunFrames(5);

				Assert.Empty(run.Errors);
				Assert.Equal(0, applicationReloads);
				Assert.Single(run.Log, line => line == "Module loaded: DesignerModule");
				Assert.True(intro.VideoPlayer.isPlaying);
				Assert.Null(Object.FindObjectOfType<TapToStartView>());
				Assert.True(Screen.fullScreen);
				Assert.True(designer.IsFullscreenEnabled);
				Assert.NotNull(Object.FindObjectOfType<NavigationBarView>().Context);

				CategorySelectionContext categories = Object.FindObjectOfType<CategorySelectionView>().Context;
				// Picking a category is what removes the intro view, as asserted after the frames
				// run.
				categories.CategoryButtons.Single(button => button.Category.Identifier == "dresses").DoSelect();
				run.RunFrames(5);

				Assert.Null(Object.FindObjectOfType<IntroView>());
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void FullscreenToggles() {
			using (var run = new ProgramRun()) {
				DesignerContext designer = OpenDesigner(run);

				// The designer opens in fullscreen, so the first toggle turns off both
				// Screen.fullScreen and the context's flag, and the second toggle turns both on
				// again.
				designer.DoToggleFullscreen();
				Assert.False(Screen.fullScreen);
				Assert.False(designer.IsFullscreenEnabled);

				designer.DoToggleFullscreen();
				Assert.True(Screen.fullScreen);
				Assert.True(designer.IsFullscreenEnabled);
			}
		}

		[Fact]
		public void TuckButtonRelayersTheLook() {
			using (var run = new ProgramRun()) {
				DesignerContext designer = OpenDesigner(run);
				var injector = run.Root.Context.injectionBinder;
				var clothings = injector.GetInstance<ClothingContextService>();
				var selected = injector.GetInstance<ClothingSelectedSignal>();
				// With an empty look the tuck button is unavailable, but tucking is already on.
				Assert.False(designer.ToggleTuckButton.IsAvailable);
				Assert.True(designer.ToggleTuckButton.IsTuckEnabled);

				// The shirt is picked before the trousers, yet with tuck on the trousers come
				// first in Layers. Toggling swaps the two, and toggling again restores the order.
				selected.Dispatch(clothings.GetContext("shirt-white"));
				selected.Dispatch(clothings.GetContext("trousers-black"));
				// Twenty frames leave time for the layers to load and be re-ordered before they
				// are read.
				run.RunFrames(20);
				var look = injector.GetInstance<ClothingSelectionService>().Look;
				Assert.Equal(new[] { "trousers-black", "shirt-white" }, look.Layers.Select(layer => layer.Clothing.Identifier));
				Assert.True(designer.ToggleTuckButton.IsAvailable);

				designer.ToggleTuckButton.DoToggle();
				run.RunFrames(20);
				Assert.False(designer.ToggleTuckButton.IsTuckEnabled);
				Assert.Equal(new[] { "shirt-white", "trousers-black" }, look.Layers.Select(layer => layer.Clothing.Identifier));

				designer.ToggleTuckButton.DoToggle();
				run.RunFrames(20);
				Assert.True(designer.ToggleTuckButton.IsTuckEnabled);
				Assert.Equal(new[] { "trousers-black", "shirt-white" }, look.Layers.Select(layer => layer.Clothing.Identifier));
				Assert.Empty(run.Errors);
			}
		}
	}
}
