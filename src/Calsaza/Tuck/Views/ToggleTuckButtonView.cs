using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.Tuck.Views {
	/// <summary>
	/// View for the tuck toggle button.
	/// </summary>
	public class ToggleTuckButtonView : DataContextView<ToggleTuckButtonContext> {
	}
}
