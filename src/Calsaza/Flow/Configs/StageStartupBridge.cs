/*
 * Bootstraps the catalogue by choosing a clothing database and loading the modules that use it.
 * Init binds the designer settings from the scene if present, then prefers an available external
 * database. Otherwise it reads a database.json config, first from persistent data and then from
 * streaming assets, and builds a remote database from its URL. Every successful route ends in
 * LoadDatabase(IClothingDatabase), which loads the database and filter modules and adds
 * StageDatabaseBridge to continue once loading finishes.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.IO;
using Belterex.Catalog.Core.ClothingCategories.Signals;
using Belterex.Catalog.Core.ClothingDatabase.Configs;
using Belterex.Catalog.Core.ClothingDatabase.Services;
using Belterex.Catalog.Core.ClothingVariants.Configs;
using Belterex.Catalog.Core.Filters.Configs;
using Belterex.Catalog.Core.Looks.Configs;
using Belterex.Catalog.Calsaza.Application.Configs;
using Belterex.Catalog.Calsaza.CategorySelection.Configs;
using Belterex.Catalog.Calsaza.ClothingDatabase.Configs;
using Belterex.Catalog.Calsaza.Designer;
using Belterex.Catalog.Calsaza.Designer.Configs;
using Belterex.Catalog.Calsaza.Filters.Configs;
using Belterex.Catalog.Calsaza.NavigationBar.Configs;
using Belterex.Catalog.Calsaza.Slideshow.Configs;
using Slash.Unity.StrangeIoC.Configs;
using Slash.Unity.StrangeIoC.Coroutines;
using Slash.Unity.StrangeIoC.Modules;
using Slash.Unity.StrangeIoC.Modules.Signals;
using UnityEngine;
using UnityEngine.Networking;

namespace Belterex.Catalog.Calsaza.Flow.Configs {

	public class StageStartupBridge : StrangeBridge {

		[Inject]
		public ModuleContext Context { get; set; }

		[Inject]
		public ICoroutineRunner CoroutineRunner { get; set; }

		[Inject]
		public LoadModuleByTypeSignal LoadModuleByTypeSignal { get; set; }

		[Inject]
		public LoadModuleSignal LoadModuleSignal { get; set; }

		protected override void Init() {
			ApplicationSettingsHolder applicationSettingsHolder =
					GameObject.FindObjectOfType<ApplicationSettingsHolder>();
			if (applicationSettingsHolder != null) {
				// Bound cross-context so that the later stage bridges, which inject
				// DesignerModule.Settings, can resolve it.
				Context.injectionBinder.Bind<DesignerModule.Settings>()
						.To(applicationSettingsHolder.DesignerSettings)
						.CrossContext();
			}

			ExternalClothingDatabase externalDatabase = GameObject.FindObjectOfType<ExternalClothingDatabase>();
			// An external database only counts when IsAvailable is true; otherwise the config-file
			// route below is used.
			if (externalDatabase != null && externalDatabase.IsAvailable) {
				IClothingDatabase database =
						new AssetBundleClothingDatabase(CoroutineRunner, externalDatabase.GetDatabaseConfigResource());
				Debug.Log("Using local database");
				this.LoadDatabase(database);
				return;
			}

			string databaseFileName = "database.json";
			string databasePath = Path.Combine(UnityEngine.Application.persistentDataPath, databaseFileName);
			// Persistent data is tried first, so a config placed there wins over the one in
			// streaming assets. If both fail, only an error is logged and no database module is
			// loaded.
			this.CoroutineRunner.StartCoroutine(LoadDatabaseConfig(databasePath, this.LoadDatabase,
					loadFromPersistantDataError => {
						// Load from streaming assets as a fallback
						string streamingAssetsDatabasePath = Path.Combine(UnityEngine.Application.streamingAssetsPath, databaseFileName);
						this.CoroutineRunner.StartCoroutine(LoadDatabaseConfig(streamingAssetsDatabasePath, this.LoadDatabase,
								loadFromStreamingAssetsError => {
									Debug.LogErrorFormat("No database config found in streaming assets, can't load remote database");
								}));
					}));
		}

		/// <summary>
		/// Turns JSON config text into a remote database. Empty text, or JSON that deserializes to
		/// null, throws. From the file branch of LoadDatabaseConfig that exception reaches onError,
		/// so an empty persistent file falls back to streaming assets.
		/// </summary>
		private void LoadDatabase(string databaseJsonConfig) {
			DatabaseConfig databaseConfig = string.IsNullOrEmpty(databaseJsonConfig)
					? null : JsonConvert.DeserializeObject<DatabaseConfig>(databaseJsonConfig);
			if (databaseConfig == null) {
				throw new Exception("No database config available");
			}

			RemoteClothingDatabase remoteDatabase = new RemoteClothingDatabase {
				DatabaseUrl = databaseConfig.Url,
				UseSecureWebAccess = databaseConfig.UseSecureWebAccess,
			};

			IClothingDatabase database = new AssetBundleClothingDatabase(this.CoroutineRunner,
					remoteDatabase.GetDatabaseConfigResource());
			Debug.LogFormat("Using remote database at url '{0}'", databaseConfig.Url);
			this.LoadDatabase(database);
		}

		/// <summary>
		/// The database module with its settings goes first, then the module that loads it, then
		/// filters. StageDatabaseBridge is added afterwards to react to initialization. Bookmarks
		/// load right away without waiting.
		/// </summary>
		private void LoadDatabase(IClothingDatabase clothingDatabase) {
			this.LoadModuleSignal.Dispatch(new ClothingDatabaseModule(new ClothingDatabaseModule.Settings {
				Database = clothingDatabase,
			}));
			this.LoadModuleSignal.Dispatch(new LoadClothingDatabaseModule());
			this.LoadModuleByTypeSignal.Dispatch(typeof(FiltersModule));

			this.Context.AddBridge(typeof(StageDatabaseBridge));

			this.LoadModuleByTypeSignal.Dispatch(typeof(Core.Bookmarks.Configs.BookmarksModule));
			this.Context.AddBridge(typeof(Application.Bridges.BookmarksApplicationBridge));
		}

		private static IEnumerator LoadDatabaseConfig(string databaseConfigPath, Action<string> onLoad,
				Action<Exception> onError) {
			// Paths with a URL scheme are fetched with a web request; others are read directly
			// from disk.
			if (databaseConfigPath.Contains("://")) {
				yield return LoadRemoteDatabaseConfig(databaseConfigPath, onLoad, onError);
				yield break;
			}

			try {
				// onLoad runs inside the try, so its exceptions are reported through onError just
				// like read failures.
				onLoad(System.IO.File.ReadAllText(databaseConfigPath));
			}
			catch (Exception error) {
				onError(error);
			}
		}

		private static IEnumerator LoadRemoteDatabaseConfig(string databaseConfigPath, Action<string> onLoad,
				Action<Exception> onError) {
			UnityWebRequest www = UnityWebRequest.Get(databaseConfigPath);
			// In this branch onLoad runs outside any try block; only request errors reach onError.
			yield return www.SendWebRequest();

			if (string.IsNullOrEmpty(www.error)) {
				onLoad(www.downloadHandler.text);
			} else {
				onError(new System.Net.WebException(string.Format("Error loading database config: {0}", www.error)));
			}
			www.Dispose();
		}

	}

}
