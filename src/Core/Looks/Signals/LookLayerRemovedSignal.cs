/*
 * Strange signal passing the look first and the layer second.
 */
using Belterex.Catalog.Core.Looks.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class LookLayerRemovedSignal : Signal<LookContext, LookLayerContext>
	{
	}
}
