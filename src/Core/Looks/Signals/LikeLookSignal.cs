/*
 * Strange signal with an integer payload, matching LookService.AddLike's id parameter.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class LikeLookSignal : Signal<int>
	{
	}
}
