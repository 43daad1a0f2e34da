/*
 * Loads the clothing list and category tree from asset bundles stored in an AssetBundles folder
 * beside a database config resource. Init derives that folder's URI and starts InitAsync on the
 * coroutine runner. InitAsync reads the config text as DatabaseInfo JSON to get a version, falling
 * back to the last version saved in PlayerPrefs. LoadDatabase then fetches the "database" bundle
 * for that version, builds the category tree from its "Categories" text asset, turns each
 * "MetaData" text asset into a Clothing, and unloads the bundle. Only after all of this succeeds
 * is the version saved and the success callback run; failures go to the error callback instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Slash.Unity.Common.Streaming;
using Slash.Unity.StrangeIoC.Coroutines;
using UnityEngine;
using UnityEngine.Networking;
using Belterex.Catalog.Core.ClothingCategories.Data;
using Belterex.Catalog.Core.ClothingDatabase.Data;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Utils;
using Belterex.Catalog.Data;

namespace Belterex.Catalog.Core.ClothingDatabase.Services
{
	public class AssetBundleClothingDatabase : IClothingDatabase
	{
		/// <summary>
		/// PlayerPrefs key for the version of the last database that loaded completely; it is read
		/// when the info text cannot be used.
		/// </summary>
		private const string PrefsDatabaseVersionKey = "Database.Version";
		
		#region Fields
		
		private readonly ICoroutineRunner coroutineRunner;
		private readonly ExternalResource databaseConfigResource;
		
		/// <summary>
		/// Gates only the per-clothing messages; the version message, warnings and errors are
		/// logged regardless.
		/// </summary>
		[Tooltip("Indicates if logging to Console is enabled")] 
		public bool IsLoggingEnabled;
		public bool LoadClothingsParallel;

		private Uri assetBundlesUri;
		private Uri baseUri;
		private IList<Clothing> clothings;
		
		#endregion
		
		#region Constructors

		
		public AssetBundleClothingDatabase(ICoroutineRunner coroutineRunner, ExternalResource databaseConfigResource)
		{
			this.coroutineRunner = coroutineRunner;
			this.databaseConfigResource = databaseConfigResource;
		}

		#endregion
		
		#region Properties

		/// <summary>
		/// Stays null, with an error logged on each read, until LoadDatabase creates the list.
		/// </summary>
		public IList<Clothing> Clothings
		{
			get
			{
				if (this.clothings == null)
				{
					Debug.LogError("Database not initialized yet");
					return null;
				}

				return this.clothings;
			}
		}

		/// <summary>
		/// Null until the categories text asset has been parsed.
		/// </summary>
		public ClothingCategoryNode ClothingCategoryTree { get; private set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Needs the list to exist: before loading, FirstOrDefault on the null list throws
		/// ArgumentNullException.
		/// </summary>
		public Clothing FindClothing(string identifier)
		{
			return this.clothings.FirstOrDefault(clothing => clothing.Identifier == identifier);
		}

		public void Init(Action onDatabaseInitialized, Action<Exception> onError, Action<int> onInitializationStarted, Action onClothingLoaded)
		{
			// Reports through onError synchronously and never starts the coroutine.
			if (this.databaseConfigResource == null)
			{
				string message = $"No database config set for platform '{Application.platform}'";
				Debug.LogError(message);
			
				onError(new Exception(message));
				return;
			}
				
			// Resolving "." drops the file name, so a config at "db/iOS/database.cfg" gives base
			// "db/iOS/" and bundles under "db/iOS/AssetBundles/".
			this.baseUri = new Uri(new Uri(this.databaseConfigResource.FullPath), ".");
			this.assetBundlesUri = new Uri(this.baseUri, Path.Combine("AssetBundles", "./"));
			
			this.coroutineRunner.StartCoroutine(this.InitAsync(onDatabaseInitialized, onInitializationStarted, onError, onClothingLoaded));
		}

		#endregion

		#region Private methods

		private IEnumerator InitAsync(Action onDatabaseInitialized, Action<int> onInitializationStarted, Action<Exception> onInitializationFailed, Action onClothingLoaded)
		{
			// Init last known version
			uint databaseVersion;
			
			// Load database info
			string databaseInfoText = null;
			// The callback stores the text; null or empty text skips parsing and falls back to the
			// stored version.
			yield return this.databaseConfigResource.LoadText(loadedText => { databaseInfoText = loadedText; });

			DatabaseInfo databaseInfo = null;
			if (!string.IsNullOrEmpty(databaseInfoText))
			{
				try
				{
					databaseInfo = JsonConvert.DeserializeObject<DatabaseInfo>(databaseInfoText);
				}
				catch (JsonException exception)
				{
					// A parse failure is treated like missing info, not as an error.
					Debug.LogWarningFormat("Database info couldn't be deserialized, ignoring it: {0}", exception);
				}
			}
			
			// Update database version
			if (databaseInfo != null)
			{
				databaseVersion = databaseInfo.Version;
			}
			else
			{
				// Defaults to 0 when no version was ever stored.
				databaseVersion = (uint)PlayerPrefs.GetInt(PrefsDatabaseVersionKey, 0);
				Debug.LogWarningFormat("Database info couldn't be loaded, using last database version '{0}'", databaseVersion);
			}
						
			// Load database asset bundle
			yield return this.LoadDatabase(databaseVersion, onInitializationStarted, onInitializationFailed, onClothingLoaded, () =>
			{
			
				// Store database version
				PlayerPrefs.SetInt(PrefsDatabaseVersionKey, (int) databaseVersion);
				// Reached only from the end of LoadDatabase, so the version is stored only after a
				// complete load.
				onDatabaseInitialized();	
			});
		}

		private Clothing LoadClothing(ClothingMetaData clothingMetaData)
		{
			if (this.IsLoggingEnabled)
			{
				Debug.LogFormat("Loading clothing from asset bundle '{0}'", clothingMetaData.AssetBundleName);
			}

			// Plain string concatenation, which relies on the bundles URI ending with a slash.
			string assetBundleUrl = this.assetBundlesUri.OriginalString + clothingMetaData.AssetBundleName;
			
			Clothing clothing = new Clothing {AssetBundleUrl = assetBundleUrl};
			ClothingAssetBundleUtils.LoadClothing(clothingMetaData, clothing);
			
			if (this.IsLoggingEnabled)
			{
				Debug.LogFormat("Loaded clothing from asset bundle '{0}' (version: {1})", assetBundleUrl, clothingMetaData.Version);
			}
			
			return clothing;
		}
		
		private IEnumerator LoadDatabase(uint databaseVersion, Action<int> onInitializationStarted, Action<Exception> onInitializationFailed, Action onClothingLoaded, Action onDatabaseInitialized)
		{
			Debug.LogFormat("Loading database version {0}", databaseVersion);
			string databaseAssetBundleUrl = this.assetBundlesUri.OriginalString + "database";
			UnityWebRequest loadDatabaseAssetBundleRequest =
				UnityWebRequestAssetBundle.GetAssetBundle(databaseAssetBundleUrl, databaseVersion, 0);
			yield return loadDatabaseAssetBundleRequest.SendWebRequest();

			// The request is disposed before failure is reported, and the coroutine stops without
			// touching clothings or the tree.
			if (loadDatabaseAssetBundleRequest.isNetworkError || loadDatabaseAssetBundleRequest.isHttpError)
			{
				WebException exception = new WebException($"Error loading database asset bundle from '{databaseAssetBundleUrl}': {loadDatabaseAssetBundleRequest.error}");
				loadDatabaseAssetBundleRequest.Dispose();
				onInitializationFailed(exception);
				yield break;
			}

			AssetBundle databaseAssetBundle = DownloadHandlerAssetBundle.GetContent(loadDatabaseAssetBundleRequest);
			loadDatabaseAssetBundleRequest.Dispose();
			AssetBundleRequest databaseTextAssetsRequest = databaseAssetBundle.LoadAllAssetsAsync<TextAsset>();
			yield return databaseTextAssetsRequest;
			UnityEngine.Object[] databaseTextAssets = databaseTextAssetsRequest.allAssets;

			// The category data is found by asset name alone.
			TextAsset categoriesTextAsset = databaseTextAssets.FirstOrDefault(asset => asset is TextAsset && asset.name == "Categories") as TextAsset;
			if (categoriesTextAsset == null)
			{
				// Exceptions thrown in this coroutine would not reach onError, so these paths report
				// through it and unload the bundle, which a retry loads again.
				databaseAssetBundle.Unload(true);
				onInitializationFailed(new InvalidDataException("No text asset for clothing categories found in database asset bundle"));
				yield break;
			}
			
			// Create category tree
			ClothingCategoriesConfig categoriesConfig;
			// A JSON error and a null result both fall through to the same failure below.
			try
			{
				categoriesConfig = JsonConvert.DeserializeObject<ClothingCategoriesConfig>(categoriesTextAsset.text);
			}
			catch (JsonException)
			{
				categoriesConfig = null;
			}
			if (categoriesConfig == null)
			{
				databaseAssetBundle.Unload(true);
				onInitializationFailed(new InvalidDataException("Serialized categories couldn't be deserialized"));
				yield break;
			}

			this.ClothingCategoryTree =
				ClothingCategoryDefinitions.ReadTreeFromSerializedNodes(categoriesConfig.Nodes);

			// Every text asset named "MetaData" describes one clothing; duplicates of this name
			// are expected.
			List<TextAsset> clothingMetaDataTextAssets = databaseTextAssets.Where(asset => asset.name == "MetaData")
				.Select(asset => (TextAsset) asset).ToList();
			
			this.clothings = new List<Clothing>();
			
			// Receives the total before loading starts; onClothingLoaded then fires once per
			// clothing, so 40 assets give one call with 40 and 40 further calls.
			onInitializationStarted?.Invoke(clothingMetaDataTextAssets.Count);
			
			foreach (TextAsset clothingMetaDataTextAsset in clothingMetaDataTextAssets)
			{
				// Clothings are loaded one after another, without yielding between them.
				ClothingMetaData metaData = UnityMetaDataUtils.LoadMetaData(clothingMetaDataTextAsset);
				Clothing clothing = this.LoadClothing(metaData);

				this.clothings.Add(clothing);
				onClothingLoaded?.Invoke();
			
				if (this.IsLoggingEnabled)
				{
					Debug.LogFormat("{0} clothings loaded", this.clothings.Count);
				}
			}
						
			// Unload database
			databaseAssetBundle.Unload(true);
			
			// Runs after the bundle is unloaded and the clothing list is complete.
			onDatabaseInitialized?.Invoke();
		}

		#endregion
	}
}
