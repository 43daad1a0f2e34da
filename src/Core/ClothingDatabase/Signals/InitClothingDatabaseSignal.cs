/*
 * Signal carrying InitClothingDatabaseParams; the module binds it to InitClothingDatabaseCommand,
 * which injects these params when run.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.ClothingDatabase.Signals
{
	public class InitClothingDatabaseSignal : Signal<InitClothingDatabaseParams>
	{
	}
}
