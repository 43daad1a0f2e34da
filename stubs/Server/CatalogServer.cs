// Stand-in for the remote catalog server (not available here): serves the sample catalog on
// 127.0.0.1. "<Url>/<platform>/database.cfg" answers {"Version": n}; "<Url>/<platform>/AssetBundles/<name>"
// answers the folder "<catalog>/<name>/" zipped on request, one entry per file, sub-folders kept (an asset bundle
// of the engine stand-in). Any platform folder gets the same catalog. Each request is logged to the console.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace Belterex.Catalog.Server {
	public sealed class CatalogServer : LoopbackServer {
		private readonly string catalogPath;

		public CatalogServer(string catalogPath, int port, uint version = 1) {
			this.catalogPath = catalogPath;
			this.Version = version;
			this.Url = string.Format("http://127.0.0.1:{0}", port);
			this.Start(port);
		}

		public string Url { get; private set; }

		public uint Version { get; set; }

		protected override void Answer(HttpListenerRequest request, HttpListenerResponse response) {
			byte[] body = this.Answer(request.Url.AbsolutePath);
			response.StatusCode = body == null ? 404 : 200;
			Console.WriteLine("Catalog: {0} {1}", request.Url.AbsolutePath, response.StatusCode);
			if (body != null) {
				response.OutputStream.Write(body, 0, body.Length);
			}
		}

		private byte[] Answer(string path) {
			string[] segments = Uri.UnescapeDataString(path).Trim('/').Split('/');
			string last = segments[segments.Length - 1];
			if (last == "database.cfg") {
				return Encoding.UTF8.GetBytes(string.Format("{{\"Version\": {0}}}", this.Version));
			}
			string folder = Path.Combine(this.catalogPath, last);
			if (segments.Length < 2 || segments[segments.Length - 2] != "AssetBundles" || last.Contains("..") ||
			    !Directory.Exists(folder)) {
				return null;
			}
			using (MemoryStream zip = new MemoryStream()) {
				using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create)) {
					foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories)) {
						archive.CreateEntryFromFile(file, Path.GetRelativePath(folder, file).Replace('\\', '/'));
					}
				}
				return zip.ToArray();
			}
		}
	}
}
