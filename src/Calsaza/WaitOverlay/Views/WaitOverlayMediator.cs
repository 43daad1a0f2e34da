/*
 * Between OnRegister and OnRemove, forwards the two overlay signals into the view's context. A
 * show writes the message and then sets visibility; a hide only clears visibility and keeps the
 * last message.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Calsaza.WaitOverlay.Signals;

namespace Belterex.Catalog.Calsaza.WaitOverlay.Views {
	/// <summary>
	/// Shows the overlay with the message of each show request and hides it on a hide request.
	/// </summary>
	public class WaitOverlayMediator : DataContextMediator<WaitOverlayView, WaitOverlayContext> {
		[Inject]
		public HideWaitOverlaySignal HideWaitOverlaySignal { get; set; }

		[Inject]
		public ShowWaitOverlaySignal ShowWaitOverlaySignal { get; set; }

		public override void OnRegister() {
			base.OnRegister();

			this.ShowWaitOverlaySignal.AddListener(this.OnShow);
			this.HideWaitOverlaySignal.AddListener(this.OnHide);
		}

		public override void OnRemove() {
			base.OnRemove();

			this.ShowWaitOverlaySignal.RemoveListener(this.OnShow);
			this.HideWaitOverlaySignal.RemoveListener(this.OnHide);
		}

		private void OnHide() {
			this.Context.IsVisible = false;
		}

		/// <summary>
		/// A second show while the overlay is visible just replaces the message; shows are not
		/// counted, so one hide ends them all.
		/// </summary>
		private void OnShow(ShowWaitOverlayParams showParams) {
			this.Context.Message = showParams.Message;
			this.Context.IsVisible = true;
		}
	}
}
