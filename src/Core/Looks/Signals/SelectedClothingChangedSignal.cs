/*
 * Parameterless Strange signal; it passes neither a clothing nor an index.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class SelectedClothingChangedSignal : Signal
	{
	}
}
