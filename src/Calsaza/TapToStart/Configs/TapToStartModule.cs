/*
 * Wires the tap-to-start scene. The constructor stores the callback in a Settings object, and
 * every TapToStartView gets a TapToStartMediator that is injected with that object.
 */
using System;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Belterex.Catalog.Calsaza.TapToStart.Views;

namespace Belterex.Catalog.Calsaza.TapToStart.Configs {
	/// <summary>
	/// Loads the tap-to-start screen; the first tap calls onContinue.
	/// </summary>
	public class TapToStartModule : StrangeModule {
		private readonly Settings settings;

		public TapToStartModule(Action onContinue) {
			this.SceneName = "TapToStart";
			this.settings = new Settings { OnContinue = onContinue };
		}

		public override void MapBindings(IInjectionBinder injectionBinder) {
			// Binds the instance built in the constructor, so each injection yields the callback
			// passed there.
			injectionBinder.Bind<Settings>().To(this.settings);
		}

		public override void MapBindings(IMediationBinder mediationBinder) {
			mediationBinder.BindView<TapToStartView>().ToMediator<TapToStartMediator>();
		}

		public class Settings {
			public Action OnContinue;
		}
	}
}
