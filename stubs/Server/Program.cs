// Starts the stand-in servers on 127.0.0.1 until stopped (Ctrl+C). Settings (environment variables):
// CALSAZA_CATALOG_PORT (default 8471), CALSAZA_CATALOG_PATH (default: the catalog copied beside
// this program).
using System;
using System.IO;
using System.Threading;

namespace Belterex.Catalog.Server {
	public static class Program {
		public static void Main() {
			int port = int.Parse(Environment.GetEnvironmentVariable("CALSAZA_CATALOG_PORT") ?? "8471");
			string catalogPath = Environment.GetEnvironmentVariable("CALSAZA_CATALOG_PATH") ??
			                     Path.Combine(AppContext.BaseDirectory, "catalog");
			using (var stopped = new ManualResetEventSlim())
			using (var catalog = new CatalogServer(catalogPath, port)) {
				Console.CancelKeyPress += (sender, e) => {
					e.Cancel = true;
					stopped.Set();
				};
				Console.WriteLine("Catalog server at {0}, serving {1}", catalog.Url, catalogPath);
				stopped.Wait();
			}
		}
	}
}
