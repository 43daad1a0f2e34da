/*
 * Runs the program through loading its clothing database and checks what each way of loading
 * leaves behind. Each test prepares the catalog setup, which can be a served catalog, a broken
 * config or a copy with a file removed. It then waits for the load-database scene's context and
 * for log lines, and reads the loaded categories, clothings, filters and bookmarks from services
 * taken from the root injection binder. The tests cover a normal load, falling back to a stored
 * database when the remote config is unreadable, a database with no categories file, and retrying
 * after a failed connection.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Belterex.Catalog.Calsaza.ClothingDatabase.Views;
using Belterex.Catalog.Core.Bookmarks.Services;
using Belterex.Catalog.Core.ClothingCategories.Services;
using Belterex.Catalog.Core.ClothingCategories.Signals;
using Belterex.Catalog.Core.ClothingDatabase.Services;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Filters.Checks;
using Belterex.Catalog.Core.Filters.Models;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class CatalogTests {
		/// <summary>
		/// Runs frames until a LoadDatabaseView exists and its Context is bound. The assignment
		/// inside the lambda keeps the last view found, so its context can be returned once the
		/// condition holds. Checking Context as well as the view keeps the method from returning
		/// before the view is bound.
		/// </summary>
		private static LoadDatabaseContext WaitForLoadDatabaseScene(ProgramRun run) {
			LoadDatabaseView view = null;
			run.RunUntil(() => (view = Object.FindObjectOfType<LoadDatabaseView>()) != null && view.Context != null);
			return view.Context;
		}

		[Fact]
		public void CatalogLoadsFromTheServer() {
			using (var run = new ProgramRun()) {
				run.WriteDatabaseConfig();
				run.StartCatalogServer();
				int categoriesInitialized = 0;
				// The listener is added only after this log line, so the count covers only the
				// initializations that happen after the module has loaded, and the test expects
				// exactly one of them.
				run.RunUntil(() => run.Log.Contains("Module loaded: ClothingDatabaseModule"));
				var injector = run.Root.Context.injectionBinder;
				injector.GetInstance<ClothingCategoriesInitializedSignal>().AddListener(() => ++categoriesInitialized);
				LoadDatabaseContext loading = WaitForLoadDatabaseScene(run);

				run.RunUntil(() => run.Log.Contains("Clothing Database initialized"));
				// These extra frames give a second categories-initialized dispatch or a late error
				// a chance to show up before the asserts run.
				run.RunFrames(5);

				Assert.Empty(run.Errors);
				Assert.Equal(1, categoriesInitialized);
				Assert.False(loading.IsLoading);
				Assert.Equal(9, loading.ClothingsCount);
				Assert.Equal(9, loading.LoadedClothingsCount);
				var categories = injector.GetInstance<ClothingCategoryContextService>();
				Assert.Contains("tops/shirts", categories.Contexts.Select(category => category.Identifier));
				Assert.True(categories.GetContext("tops").HasSubCategories);
				var clothings = injector.GetInstance<ClothingContextService>();
				var jacket = clothings.GetContext("jacket-denim");
				Assert.Equal(89f, jacket.Price);
				Assert.Equal("Denim", jacket.Material);
				Assert.Same(categories.GetContext("tops/jackets"), jacket.Category);
				Assert.Same(clothings.GetContext("shirt-white"), clothings.GetContext("shirt-blue").MainClothing);
				var filters = injector.GetInstance<FiltersModel>().AvailableFilters.Select(filter => filter.Check).ToList();
				var price = filters.OfType<PriceFilterCheck>().Single();
				// The price filter's range spans the catalog's prices: 14.5 at the low end, and 89
				// at the high end, which is the denim jacket's price asserted above.
				Assert.Equal((14.5f, 89f), (price.MinPrice, price.MaxPrice));
				Assert.Equal(6, filters.OfType<MaterialFilterCheck>().Single().AvailableMaterials.Count);
				Assert.Empty(injector.GetInstance<BookmarksService>().Bookmarks.Bookmarks);
			}
		}

		[Fact]
		public void MalformedDatabaseConfigFallsBackToTheStoredVersion() {
			using (var run = new ProgramRun()) {
				// remote is a file URI for a "remote" directory next to the persistent data
				// directory, and config is the local path of the config resource under that URL.
				string remote = new System.Uri(Path.Combine(Path.GetDirectoryName(run.PersistentDataPath), "remote")).AbsoluteUri;
				string config = new System.Uri(new RemoteClothingDatabase { DatabaseUrl = remote }.GetDatabaseConfigResource().FullPath).LocalPath;
				Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(config), "AssetBundles"));
				// The config holds an HTML page instead of its data, so reading it fails. The
				// database zipped into AssetBundles/database is what the fallback loads, which
				// gives the 9 clothings asserted below.
				File.WriteAllText(config, "<html><body>Not Found</body></html>");
				ZipFile.CreateFromDirectory(Path.Combine(System.AppContext.BaseDirectory, "catalog", "database"), Path.Combine(Path.GetDirectoryName(config), "AssetBundles", "database"));
				// database.json in persistent data points the program at the remote URL. The
				// doubled braces produce literal braces in string.Format.
				File.WriteAllText(Path.Combine(run.PersistentDataPath, "database.json"), string.Format("{{\"Url\": \"{0}\"}}", remote));
				LoadDatabaseContext loading = WaitForLoadDatabaseScene(run);

				run.RunUntil(() => run.Log.Contains("Clothing Database initialized"));

				Assert.Empty(run.Errors);
				Assert.Equal(9, loading.LoadedClothingsCount);
			}
		}

		[Fact]
		public void DatabaseWithoutCategoriesReportsTheFailure() {
			using (var run = new ProgramRun()) {
				string catalog = run.CopyCatalog();
				File.Delete(Path.Combine(catalog, "database", "Categories.json"));
				run.WriteDatabaseConfig();
				run.StartCatalogServer(catalog);
				LoadDatabaseContext loading = WaitForLoadDatabaseScene(run);

				// The test waits for the error line here instead of asserting that Errors is
				// empty, because this run is expected to fail.
				run.RunUntil(() => run.Errors.Any(line => line.StartsWith("[Error] Error initializing database")));

				Assert.False(loading.IsLoading);
			}
		}

		[Fact]
		public void ConnectionFailureOffersRetry() {
			using (var run = new ProgramRun()) {
				run.WriteDatabaseConfig();
				LoadDatabaseContext loading = WaitForLoadDatabaseScene(run);
				// No server has been started, so the first load fails with the connection flag
				// set.
				run.RunUntil(() => loading.InternetConnectionFailed);
				Assert.False(loading.IsLoading);

				// The server must be running before DoRetry. The flag is cleared at once, before
				// any loading finishes.
				run.StartCatalogServer();
				loading.DoRetry();
				Assert.False(loading.InternetConnectionFailed);
				run.RunUntil(() => run.Log.Contains("Clothing Database initialized"));

				Assert.Equal(9, loading.LoadedClothingsCount);
			}
		}
	}
}
