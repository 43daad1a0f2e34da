/*
 * Loads the LayerStack scene and binds SetLayerStackVisibilitySignal as a cross-context singleton,
 * so other contexts can show or hide the stack. Both the layer stack and clothing colour selection
 * views get their mediators.
 */
using Belterex.Catalog.Calsaza.ClothingColorSelection.Views;
using Belterex.Catalog.Calsaza.LayerStack.Signals;
using Belterex.Catalog.Calsaza.LayerStack.Views;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.LayerStack.Configs {

	public class LayerStackModule : StrangeModule {

		public LayerStackModule() {
			this.SceneName = "LayerStack";
		}

		public override void MapBindings(IInjectionBinder injectionBinder) {
			injectionBinder.Bind<SetLayerStackVisibilitySignal>().ToSingleton().CrossContext();
		}

		public override void MapBindings(IMediationBinder mediationBinder) {
			mediationBinder.BindView<LayerStackView>().ToMediator<LayerStackMediator>();
			mediationBinder.BindView<ClothingColorSelectionView>().ToMediator<ClothingColorSelectionMediator>();
		}

	}

}
