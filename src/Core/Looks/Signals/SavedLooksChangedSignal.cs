/*
 * Parameterless Strange signal; it carries no list of the saved looks.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class SavedLooksChangedSignal : Signal
	{
	}
}
