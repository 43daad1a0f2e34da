/*
 * Runs the stage that follows loading the clothing database. Once the database reports it is
 * initialized, the loading module is swapped for the intro scene and a tap-to-start screen.
 * Tapping loads the main catalogue UI. It then either starts the slideshow bridge or opens the
 * designer directly, adds the designer intro bridge, and removes itself from the context.
 */
using Belterex.Catalog.Core.ClothingDatabase.Signals;
using Belterex.Catalog.Core.Filters.Signals;
using Belterex.Catalog.Calsaza.Application.Commands;
using Belterex.Catalog.Calsaza.Designer;
using Belterex.Catalog.Calsaza.Designer.Configs;
using Belterex.Catalog.Calsaza.IntroVideo.Commands;
using Belterex.Catalog.Calsaza.IntroVideo.Configs;
using Belterex.Catalog.Calsaza.NavigationBar.Configs;
using Belterex.Catalog.Calsaza.TapToStart.Configs;
using Slash.Unity.StrangeIoC.Configs;
using Slash.Unity.StrangeIoC.Modules;
using Slash.Unity.StrangeIoC.Modules.Signals;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.Flow.Configs {

	public class StageDatabaseBridge : StrangeBridge {

		[Inject]
		public ClothingDatabaseInitializedSignal ClothingDatabaseInitializedSignal { get; set; }

		[Inject]
		public ModuleContext Context { get; set; }

		[Inject]
		public DesignerModule.Settings DesignerSettings { get; set; }

		[Inject]
		public EnableFullscreenSignal EnableFullscreenSignal { get; set; }

		[Inject]
		public InitAvailableFiltersSignal InitAvailableFiltersSignal { get; set; }

		[Inject]
		public LoadConfigSignal LoadConfigSignal { get; set; }

		[Inject]
		public LoadModuleByTypeSignal LoadModuleByTypeSignal { get; set; }

		[Inject]
		public LoadModuleSignal LoadModuleSignal { get; set; }

		[Inject]
		public UnloadModuleSignal UnloadModuleSignal { get; set; }

		protected override void Deinit() {
			this.ClothingDatabaseInitializedSignal.RemoveListener(this.OnClothingDatabaseInitialized);
		}

		protected override void Init() {
			this.ClothingDatabaseInitializedSignal.AddListener(this.OnClothingDatabaseInitialized);
		}

		/// <summary>
		/// Called when the database signal fires. Filters are initialised before the loading module
		/// is unloaded. The intro module is loaded here so that its StartIntroSignal binding exists
		/// by the time OnContinueToApp looks it up.
		/// </summary>
		private void OnClothingDatabaseInitialized() {
			this.InitAvailableFiltersSignal.Dispatch();
			this.UnloadModuleSignal.Dispatch(typeof(ClothingDatabase.Configs.LoadClothingDatabaseModule));

			this.LoadModuleByTypeSignal.Dispatch(typeof(IntroModule));
			this.LoadModuleSignal.Dispatch(new TapToStartModule(this.OnContinueToApp));
		}

		/// <summary>
		/// Passed to TapToStartModule and run when the user continues past the tap screen.
		/// </summary>
		private void OnContinueToApp() {
			this.UnloadModuleSignal.Dispatch(typeof(TapToStartModule));
			this.EnableFullscreenSignal.Dispatch();
			// Resolved through the binder instead of an injected property, because IntroModule,
			// which binds StartIntroSignal, is loaded only after this bridge is created.
			this.Context.injectionBinder.GetInstance<StartIntroSignal>().Dispatch();

			this.LoadModuleByTypeSignal.Dispatch(typeof(LookRenderer.Configs.LookRendererConfig));
			this.LoadModuleByTypeSignal.Dispatch(typeof(Filters.Configs.FiltersUIModule));
			this.LoadModuleByTypeSignal.Dispatch(typeof(CategorySelection.Configs.CategorySelectionModule));
			this.LoadModuleByTypeSignal.Dispatch(typeof(Core.Looks.Configs.LookModule));
			this.LoadModuleByTypeSignal.Dispatch(typeof(Core.ClothingVariants.Configs.ClothingVariantsConfig));
			this.LoadModuleByTypeSignal.Dispatch(typeof(Bookmarks.Configs.BookmarksUIConfig));
			this.LoadModuleByTypeSignal.Dispatch(typeof(OutfitMenu.Configs.OutfitMenuConfig));
			this.LoadModuleByTypeSignal.Dispatch(typeof(NavigationBarModule));
			// With StartWithSlideshow the designer is deferred and StageSlideshowBridge loads it
			// once a category is picked. Otherwise the designer opens at once with a null
			// category.
			if (this.DesignerSettings.StartWithSlideshow) {
				this.LoadModuleByTypeSignal.Dispatch(typeof(Slideshow.Configs.SlideshowModule));
				this.Context.AddBridge(typeof(StageSlideshowBridge));
			} else {
				this.LoadModuleSignal.Dispatch(new DesignerModule(this.DesignerSettings, null));
			}

			this.Context.AddBridge(typeof(Designer.Bridges.DesignerIntroBridge));
			// Removing this bridge ends the stage, and the designer intro bridge added above takes
			// over.
			this.Context.RemoveBridge(typeof(StageDatabaseBridge));
		}

	}

}
