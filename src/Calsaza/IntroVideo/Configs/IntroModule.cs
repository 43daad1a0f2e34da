/*
 * Loads the IntroVideo scene and binds StartIntroSignal as a cross-context singleton, so other
 * contexts dispatch the same instance the mediator listens to. IntroView is mediated by
 * IntroMediator.
 */
using Belterex.Catalog.Calsaza.IntroVideo.Commands;
using Belterex.Catalog.Calsaza.IntroVideo.Views;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.IntroVideo.Configs {

	public class IntroModule : StrangeModule {

		public IntroModule() {
			this.SceneName = "IntroVideo";
		}

		public override void MapBindings(IInjectionBinder injectionBinder) {
			injectionBinder.Bind<StartIntroSignal>().ToSingleton().CrossContext();
		}

		public override void MapBindings(IMediationBinder mediationBinder) {
			mediationBinder.BindView<IntroView>().ToMediator<IntroMediator>();
		}

	}

}
