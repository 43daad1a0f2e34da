/*
 * Parameterless signal sent when initialization ends: after success, or after a failure when
 * ContinueOnDatabaseError is set.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.ClothingDatabase.Signals
{
	public class ClothingDatabaseInitializedSignal : Signal
	{
	}
}
