/*
 * Parameterless Strange signal; listeners get no data with the dispatch.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class ClearLookSignal : Signal
	{
	}
}
