/*
 * Builds a web resource for database.cfg inside a per-platform folder under DatabaseUrl, using the
 * secure-access setting given here.
 */
using System.IO;
using Slash.Unity.Common.Streaming;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Belterex.Catalog.Core.ClothingDatabase.Services
{
	public class RemoteClothingDatabase
	{
		private const string DatabaseConfigFilename = "database.cfg";

		public string DatabaseUrl;

		public bool UseSecureWebAccess = true;


		public ExternalResource GetDatabaseConfigResource()
		{
		
			string platformString;
			// Only these players get fixed folder names, with the macOS editor sharing "OSX";
			// every other platform uses its enum name, for example "WindowsEditor".
			switch (Application.platform)
			{
				case RuntimePlatform.IPhonePlayer:
					platformString = "iOS";
					break;
				case RuntimePlatform.WindowsPlayer:
					platformString = "Windows";
					break;
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.OSXEditor:
					platformString = "OSX";
					break;
				case RuntimePlatform.WebGLPlayer:
					platformString = "WebGL";
					break;
				default:
					platformString = Application.platform.ToString();
					break;
			}
			
			return new ExternalResource
			{
				Location = ExternalResource.ResourceLocation.Web,
				Path = string.Format("{0}/{1}/{2}", this.DatabaseUrl.TrimEnd('/'), platformString, DatabaseConfigFilename),
				UseSecureWebAccess = this.UseSecureWebAccess,
			};
		}
	}
}
