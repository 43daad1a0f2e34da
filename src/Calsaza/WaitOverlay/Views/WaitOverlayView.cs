using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.WaitOverlay.Views {
	/// <summary>
	/// The overlay that blocks the screen with a message while the app is busy.
	/// </summary>
	public class WaitOverlayView : DataContextView<WaitOverlayContext> {
	}
}
