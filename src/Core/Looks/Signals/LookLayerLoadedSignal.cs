/*
 * Strange signal passing the single look layer context it concerns.
 */
using Belterex.Catalog.Core.Looks.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class LookLayerLoadedSignal : Signal<LookLayerContext>
	{
	}
}
