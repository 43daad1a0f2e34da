/*
 * Binds a look layer view to its data context, with no behavior beyond the base mediator.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Looks.Contexts;

namespace Belterex.Catalog.Core.LookEditor.Views {
	public class LookLayerMediator : DataContextMediator<LookLayerView, LookLayerContext> {}
}
