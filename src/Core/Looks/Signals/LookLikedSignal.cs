/*
 * Strange signal whose payload is a single integer value.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class LookLikedSignal : Signal<int>
	{
	}
}
