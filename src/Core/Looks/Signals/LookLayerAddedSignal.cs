/*
 * Strange signal passing the look, the new layer and an integer.
 */
using Belterex.Catalog.Core.Looks.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class LookLayerAddedSignal : Signal<LookContext, LookLayerContext, int>
	{
	}
}
