/*
 * Serializable settings for a database URL and whether web access is secure, which defaults to
 * true.
 */
using Slash.Unity.Common.Streaming;
using System;


namespace Belterex.Catalog.Core.ClothingDatabase.Configs
{
	[Serializable]
	public class DatabaseConfig
	{
		public string Url;

		public bool UseSecureWebAccess = true;
	}
}
