/*
 * Serializable shape of the database info JSON, carrying only a version number.
 */
using System;

namespace Belterex.Catalog.Core.ClothingDatabase.Data
{
	[Serializable]
	public class DatabaseInfo
	{
		public uint Version;
	}
}
