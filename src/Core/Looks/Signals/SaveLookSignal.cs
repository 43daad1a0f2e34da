/*
 * Parameterless Strange signal; dispatching it passes no look or data.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class SaveLookSignal : Signal
	{
	}
}
