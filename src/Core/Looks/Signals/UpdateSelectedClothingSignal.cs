/*
 * Parameterless Strange signal with no clothing or index in its dispatch.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class UpdateSelectedClothingSignal : Signal
	{
	}
}
