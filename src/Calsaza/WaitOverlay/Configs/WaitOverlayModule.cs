using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Belterex.Catalog.Calsaza.WaitOverlay.Signals;
using Belterex.Catalog.Calsaza.WaitOverlay.Views;

namespace Belterex.Catalog.Calsaza.WaitOverlay.Configs {
	/// <summary>
	/// Loads the wait overlay scene; its signals are cross-context singletons so any context can
	/// show and hide the one overlay.
	/// </summary>
	public class WaitOverlayModule : StrangeModule {
		public WaitOverlayModule() {
			this.SceneName = "WaitOverlay";
		}

		public override void MapBindings(IInjectionBinder injectionBinder) {
			injectionBinder.Bind<ShowWaitOverlaySignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<HideWaitOverlaySignal>().ToSingleton().CrossContext();
		}

		public override void MapBindings(IMediationBinder mediationBinder) {
			mediationBinder.BindView<WaitOverlayView>().ToMediator<WaitOverlayMediator>();
		}
	}
}
