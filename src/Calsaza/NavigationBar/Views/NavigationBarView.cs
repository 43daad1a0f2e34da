/*
 * Empty view that NavigationBarMediator binds to a NavigationBarContext.
 */
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.NavigationBar.Views {

	public class NavigationBarView : DataContextView<NavigationBarContext> {

	}
}
