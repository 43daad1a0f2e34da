/*
 * Wires up the product selection module for the scene named ProductSelection. Seven signals are
 * bound as cross-context singletons, so other modules inject the same instances to show, hide,
 * reload, add or remove product buttons. Each ProductSelectionView gets a
 * ProductSelectionMediator, and no commands are mapped here.
 */
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Belterex.Catalog.Calsaza.ProductSelection.Signals;
using Belterex.Catalog.Calsaza.ProductSelection.Views;

namespace Belterex.Catalog.Calsaza.ProductSelection.Configs {

	public class ProductSelectionConfig : StrangeConfig {
		#region Constructors
		public ProductSelectionConfig() {
			this.SceneName = "ProductSelection";
		}
		#endregion
		#region Methods
		public override void MapBindings(IMediationBinder mediationBinder) {
			mediationBinder.BindView<ProductSelectionView>().ToMediator<ProductSelectionMediator>();
		}

		public override void MapBindings(IInjectionBinder injectionBinder) {
			injectionBinder.Bind<SetProductSelectionVisibilitySignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowProductSelectionSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ProductSelectionProductTypeChangedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ProductSelectedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ReloadProductSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AddProductSelectionButtonSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<RemoveProductSelectionButtonSignal>().ToSingleton().CrossContext();

			// Bound without CrossContext, so this instance is not shared with other contexts.
			injectionBinder.Bind<CloseProductSelectionSignal>().ToSingleton();
		}
		#endregion
	}
}
