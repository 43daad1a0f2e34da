/*
 * Chooses the database config resource for the running platform from a serialized list.
 * IsAvailable reports whether such a resource is configured and reports itself as existing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Slash.Unity.Common.Streaming;
using UnityEngine;


namespace Belterex.Catalog.Core.ClothingDatabase.Services
{
	public class ExternalClothingDatabase : MonoBehaviour
	{
		#region Fields

		[Tooltip("Local database configuration paths, split by platform")]
		public List<PlatformPath> ConfigPaths;

		#endregion

		#region Properties

		public bool IsAvailable
		{
			get
			{
				var resource = this.GetDatabaseConfigResource();
				return resource != null && resource.Exists();
			}
		}

		#endregion

		#region Public methods

		public ExternalResource GetDatabaseConfigResource()
		{
			// The first entry for the current platform wins; with no match, the result is null,
			// and IsAvailable is false.
			var platformPath = this.ConfigPaths.FirstOrDefault(configPath => configPath.Platform == Application.platform);
			return platformPath == null ? null : platformPath.Path;
		}

		#endregion
	}
}
