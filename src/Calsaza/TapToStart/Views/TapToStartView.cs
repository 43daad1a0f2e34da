using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.TapToStart.Views {
	/// <summary>
	/// Full-screen tap area shown over the intro video.
	/// </summary>
	public class TapToStartView : DataContextView<TapToStartContext> {
	}
}
