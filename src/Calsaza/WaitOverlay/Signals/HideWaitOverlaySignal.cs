using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.WaitOverlay.Signals {
	/// <summary>
	/// Hides the wait overlay.
	/// </summary>
	public class HideWaitOverlaySignal : Signal {
	}
}
