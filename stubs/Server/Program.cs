// Starts the stand-in servers on 127.0.0.1 until stopped (Ctrl+C). Settings (environment variables):
// CALSAZA_CATALOG_PORT (default 8471), CALSAZA_CATALOG_PATH (default: the catalog copied beside
// this program), CALSAZA_MAILER_PORT (default 8472), CALSAZA_MAILER_TOKEN (default: the program's),
// CALSAZA_MAILER_OUTBOX (default: outbox beside this program).
using System;
using System.IO;
using System.Threading;

namespace Belterex.Catalog.Server {
	public static class Program {
		public static void Main() {
			int port = int.Parse(Environment.GetEnvironmentVariable("CALSAZA_CATALOG_PORT") ?? "8471");
			string catalogPath = Environment.GetEnvironmentVariable("CALSAZA_CATALOG_PATH") ??
			                     Path.Combine(AppContext.BaseDirectory, "catalog");
			int mailerPort = int.Parse(Environment.GetEnvironmentVariable("CALSAZA_MAILER_PORT") ?? "8472");
			string mailerToken = Environment.GetEnvironmentVariable("CALSAZA_MAILER_TOKEN") ?? "YOUR_WEB_MAILER_TOKEN";
			string outboxPath = Environment.GetEnvironmentVariable("CALSAZA_MAILER_OUTBOX") ??
			                    Path.Combine(AppContext.BaseDirectory, "outbox");
			using (var stopped = new ManualResetEventSlim())
			using (var catalog = new CatalogServer(catalogPath, port))
			using (var mailer = new MailServer(outboxPath, mailerPort, mailerToken)) {
				Console.CancelKeyPress += (sender, e) => {
					e.Cancel = true;
					stopped.Set();
				};
				Console.WriteLine("Catalog server at {0}, serving {1}", catalog.Url, catalogPath);
				Console.WriteLine("Web mailer at {0}, outbox {1}", mailer.Url, outboxPath);
				stopped.Wait();
			}
		}
	}
}
