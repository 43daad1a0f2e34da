using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.WaitOverlay.Signals {
	/// <summary>
	/// Shows the wait overlay with a message until HideWaitOverlaySignal is dispatched.
	/// </summary>
	public class ShowWaitOverlaySignal : Signal<ShowWaitOverlayParams> {
	}

	public class ShowWaitOverlayParams {
		public string Message;
	}
}
