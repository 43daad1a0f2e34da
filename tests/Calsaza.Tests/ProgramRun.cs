/*
 * Each ProgramRun resets the engine and makes a unique temp folder with persistent and streaming
 * subfolders. It points the program at them and at a local mailer URL through environment
 * variables before building the root scene, and Dispose undoes all of that and deletes the folder.
 * Logged messages collect in Log, and Errors filters out the error and exception lines. Tests add
 * WriteDatabaseConfig and StartCatalogServer when they need the catalog, and step frames with
 * RunUntil or RunFrames. Parallel tests are disabled for the assembly because runs share the
 * engine, the environment variables and the log event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Belterex.Catalog.Host;
using Belterex.Catalog.Server;
using Slash.Unity.StrangeIoC.Modules;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belterex.Catalog.Tests {
	/// <summary>
	/// Starts the program as the host does (root scene, frame loop) with its own temp data folders,
	/// and keeps the log. The stand-in servers listen on free loopback ports.
	/// </summary>
	public sealed class ProgramRun : IDisposable {
		public readonly List<string> Log = new List<string>();

		/// <summary>
		/// Ports are picked when the run is constructed, before any server starts, so the mailer
		/// URL and database config can name them up front.
		/// </summary>
		public readonly int CatalogPort = FreePort();

		public CatalogServer CatalogServer;

		public readonly int MailerPort = FreePort();

		public MailServer MailServer;

		/// <summary>
		/// Inside the run's temp folder but not created here; it is handed to the mail server.
		/// </summary>
		public readonly string OutboxPath;

		public readonly string PersistentDataPath;

		public readonly string StreamingAssetsPath;

		public readonly ModuleContextView Root;

		public ProgramRun() {
			// Clears engine state left by an earlier run before this one builds its scene.
			Engine.Reset();
			// A GUID without hyphens keeps each run's folder unique.
			string folder = Path.Combine(Path.GetTempPath(), "calsaza-" + Guid.NewGuid().ToString("N"));
			this.PersistentDataPath = Directory.CreateDirectory(Path.Combine(folder, "persistent")).FullName;
			this.StreamingAssetsPath = Directory.CreateDirectory(Path.Combine(folder, "streaming")).FullName;
			// Set before the root scene is built, so the program starts with these paths.
			Environment.SetEnvironmentVariable("CALSAZA_PERSISTENT_DATA_PATH", this.PersistentDataPath);
			Environment.SetEnvironmentVariable("CALSAZA_STREAMING_ASSETS_PATH", this.StreamingAssetsPath);
			this.OutboxPath = Path.Combine(folder, "outbox");
			Environment.SetEnvironmentVariable("CALSAZA_MAILER_URL", string.Format("http://127.0.0.1:{0}/mailer.php", this.MailerPort));
			// Subscribed before building, so messages logged while the scene starts are captured.
			Debug.Logged += this.OnLogged;
			this.Root = RootScene.Build();
		}

		/// <summary>
		/// Writes database.json to persistent data, pointing at the catalog port.
		/// </summary>
		public void WriteDatabaseConfig() {
			File.WriteAllText(Path.Combine(this.PersistentDataPath, "database.json"),
					string.Format("{{\"Url\": \"http://127.0.0.1:{0}\", \"UseSecureWebAccess\": false}}", this.CatalogPort));
		}

		/// <summary>Serves the sample catalog, or the given copy of it (see CopyCatalog).</summary>
		public void StartCatalogServer(string catalogPath = null) {
			this.CatalogServer = new CatalogServer(catalogPath ?? Path.Combine(AppContext.BaseDirectory, "catalog"), this.CatalogPort);
		}

		/// <summary>Copies the sample catalog into the run's temp folder, to be changed and served.</summary>
		public string CopyCatalog() {
			string source = Path.Combine(AppContext.BaseDirectory, "catalog");
			// The copy sits beside the persistent and streaming folders, so Dispose deletes it
			// with the run folder; File.Copy without overwrite throws if the copy is made twice in
			// one run.
			string copy = Path.Combine(Path.GetDirectoryName(this.PersistentDataPath), "catalog");
			foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories)) {
				string target = Path.Combine(copy, Path.GetRelativePath(source, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			return copy;
		}

		/// <summary>The stand-in web mailer, with the program's default token.</summary>
		public void StartMailServer() {
			this.MailServer = new MailServer(this.OutboxPath, this.MailerPort, "YOUR_WEB_MAILER_TOKEN");
		}

		public IEnumerable<string> Errors {
			// Plain messages are stored without a prefix, so only Error and Exception entries
			// match.
			get { return this.Log.Where(line => line.StartsWith("[Error]") || line.StartsWith("[Exception]")); }
		}

		public void RunUntil(Func<bool> condition, int maxFrames = 3000) {
			// Fails the test with the whole log when the condition is still false after maxFrames.
			Assert.True(Engine.RunUntil(condition, maxFrames), "condition not met; log:\n" + string.Join("\n", this.Log));
		}

		public void RunFrames(int count) {
			// A condition that is never true runs up to count frames; the result is ignored.
			Engine.RunUntil(() => false, count);
		}

		public void Dispose() {
			Engine.Reset();
			this.CatalogServer?.Dispose();
			this.MailServer?.Dispose();
			Debug.Logged -= this.OnLogged;
			Environment.SetEnvironmentVariable("CALSAZA_PERSISTENT_DATA_PATH", null);
			Environment.SetEnvironmentVariable("CALSAZA_STREAMING_ASSETS_PATH", null);
			Environment.SetEnvironmentVariable("CALSAZA_MAILER_URL", null);
			// Deletes the parent of the persistent folder, which is the run folder with any
			// catalog copy and outbox.
			Directory.Delete(Path.GetDirectoryName(this.PersistentDataPath), true);
		}

		private static int FreePort() {
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// Port 0 lets the system choose a free port, which is read before the listener stops
			// so a server can bind it later.
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private void OnLogged(LogType type, string message) {
			// The lock guards the list in case messages arrive from more than one thread.
			lock (this.Log) {
				// An error "x" is stored as "[Error] x", the form Errors matches, while a plain
				// Log message is stored unchanged.
				this.Log.Add(type == LogType.Log ? message : string.Format("[{0}] {1}", type, message));
			}
		}
	}
}
