/*
 * Strange signal passing the affected look first and the removed clothing second.
 */
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class ClothingRemovedSignal : Signal<LookContext, ClothingContext>
	{
	}
}
