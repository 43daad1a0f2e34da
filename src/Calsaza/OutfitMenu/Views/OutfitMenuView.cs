/*
 * Empty view that OutfitMenuConfig maps to OutfitMenuMediator.
 */
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.OutfitMenu.Views {
	public class OutfitMenuView : DataContextView<OutfitMenuContext> {
	}
}
