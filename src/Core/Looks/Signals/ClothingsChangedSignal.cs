/*
 * Parameterless Strange signal; listeners receive no details about the change.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Looks.Signals
{
	public class ClothingsChangedSignal : Signal
	{
	}
}
