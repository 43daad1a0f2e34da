/*
 * Options carried by the init signal: whether to continue after a failure, plus callbacks for
 * failure, start with the clothing count, and each loaded clothing.
 */
using System;

namespace Belterex.Catalog.Core.ClothingDatabase.Signals
{
	public class InitClothingDatabaseParams
	{
		public bool ContinueOnDatabaseError;
		public Action<Exception> InitializationFailed;
		public Action<int> InitializationStarted;
		public Action ClothingLoaded;
	}
}
