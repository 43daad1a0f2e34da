/*
 * Unity view that carries a single look layer's data context for binding.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Looks.Contexts;

namespace Belterex.Catalog.Core.LookEditor.Views {
	public class LookLayerView : DataContextView<LookLayerContext> {}
}
