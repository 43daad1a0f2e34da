/*
 * Prepares the intro video as soon as the view registers, plays it when StartIntroSignal fires,
 * and drops the listener when the mediator is removed.
 */
using strange.extensions.injector;
using Belterex.Catalog.Calsaza.IntroVideo.Commands;
using Slash.Unity.StrangeIoC.Views;

namespace Belterex.Catalog.Calsaza.IntroVideo.Views {

	public class IntroMediator : Mediator<IntroView> {

		[Inject]
		public StartIntroSignal StartIntroSignal { get; set; }

		public override void OnRegister() {
			base.OnRegister();

			this.View.PrepareVideo();

			this.StartIntroSignal.AddListener(this.OnStartIntro);
		}

		public override void OnRemove() {
			base.OnRemove();

			this.StartIntroSignal.RemoveListener(this.OnStartIntro);
		}

		private void OnStartIntro() {
			this.View.PlayVideo();
		}

	}

}
