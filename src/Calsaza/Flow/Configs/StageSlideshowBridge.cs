/*
 * Ends the slideshow once the user picks a clothing category: it unloads the slideshow module,
 * opens the designer on that category and removes itself from the context.
 */
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using Belterex.Catalog.Calsaza.Designer;
using Belterex.Catalog.Calsaza.Designer.Configs;
using Belterex.Catalog.Calsaza.Slideshow.Configs;
using Slash.Unity.StrangeIoC.Configs;
using Slash.Unity.StrangeIoC.Modules;
using Slash.Unity.StrangeIoC.Modules.Signals;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.Flow.Configs {

	public class StageSlideshowBridge : StrangeBridge {

		[Inject]
		public CategorySelectedSignal CategorySelectedSignal { get; set; }

		[Inject]
		public ModuleContext Context { get; set; }

		[Inject]
		public DesignerModule.Settings DesignerSettings { get; set; }

		[Inject]
		public LoadModuleByTypeSignal LoadModuleByTypeSignal { get; set; }

		[Inject]
		public LoadModuleSignal LoadModuleSignal { get; set; }

		[Inject]
		public UnloadModuleSignal UnloadModuleSignal { get; set; }

		protected override void Deinit() {
			this.CategorySelectedSignal.RemoveListener(this.OnCategorySelected);
		}

		protected override void Init() {
			this.CategorySelectedSignal.AddListener(this.OnCategorySelected);
		}

		private void OnCategorySelected(ClothingCategoryContext category) {
			// A null category is ignored, leaving the slideshow running.
			if(category == null) {
				return;
			}

			Debug.LogFormat("Quit slideshow");
			this.UnloadModuleSignal.Dispatch(typeof(SlideshowModule));

			// Unlike the direct path in StageDatabaseBridge, the designer here starts with the
			// selected category rather than null.
			this.LoadModuleSignal.Dispatch(new DesignerModule(this.DesignerSettings, category));

			// Removing the bridge ends the slideshow stage.
			this.Context.RemoveBridge(typeof(StageSlideshowBridge));
		}

	}

}
