/*
 * Strange signal passing the look and one of its layer contexts.
 */
using Belterex.Catalog.Core.Looks.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class LookLayerReplacedSignal : Signal<LookContext, LookLayerContext>
	{
	}
}
