// Stand-in for Slash.Unity.Common.Streaming (outside code, not in this repository): a text
// resource on the web or in one of the program's folders, and a per-platform resource path.
using System;
using System.Collections;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;

namespace Slash.Unity.Common.Streaming {
	[Serializable]
	public class ExternalResource {
		public enum ResourceLocation {
			Web,
			StreamingAssets,
			PersistentData
		}

		public ResourceLocation Location { get; set; }

		/// <summary>A URL (for Web) or a path relative to the location's folder.</summary>
		public string Path { get; set; }

		/// <summary>Web only: a path without a scheme gets "https://" (else "http://"), and an
		/// "http://" URL is upgraded to "https://".</summary>
		public bool UseSecureWebAccess { get; set; }

		/// <summary>Absolute URI (Web) or absolute file path.</summary>
		public string FullPath {
			get {
				var path = this.Path ?? string.Empty;
				switch (this.Location) {
					case ResourceLocation.Web:
						if (!path.Contains("://")) {
							return (this.UseSecureWebAccess ? "https://" : "http://") + path;
						}
						if (this.UseSecureWebAccess && path.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) {
							return "https://" + path.Substring("http://".Length);
						}
						return path;
					case ResourceLocation.StreamingAssets:
						return System.IO.Path.GetFullPath(System.IO.Path.Combine(Application.streamingAssetsPath, path));
					default:
						return System.IO.Path.GetFullPath(System.IO.Path.Combine(Application.persistentDataPath, path));
				}
			}
		}

		/// <summary>A local file exists, or a web request for it succeeds (waits for the answer).</summary>
		public bool Exists() {
			var fullPath = this.FullPath;
			if (!IsHttp(fullPath)) {
				return File.Exists(LocalPath(fullPath));
			}
			using (var request = UnityWebRequest.Get(fullPath)) {
				request.SendWebRequest();
				while (!request.isDone) {
					Thread.Sleep(5);
				}
				return !request.isNetworkError && !request.isHttpError;
			}
		}

		/// <summary>Yields until the text is read, then calls back with it, or with null when it
		/// can't be read (a warning is logged).</summary>
		public IEnumerator LoadText(Action<string> onLoaded) {
			var fullPath = this.FullPath;
			using (var request = UnityWebRequest.Get(IsHttp(fullPath) ? fullPath : LocalPath(fullPath))) {
				yield return request.SendWebRequest();
				if (request.isNetworkError || request.isHttpError) {
					Debug.LogWarningFormat("Can't load text from '{0}': {1}", fullPath, request.error);
					onLoaded(null);
				} else {
					onLoaded(request.downloadHandler.text);
				}
			}
		}

		public override string ToString() {
			return this.FullPath;
		}

		private static bool IsHttp(string path) {
			return path.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
				|| path.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
		}

		private static string LocalPath(string path) {
			return path.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(path).LocalPath : path;
		}
	}

	/// <summary>A resource path for one platform (set up in the editor).</summary>
	[Serializable]
	public class PlatformPath {
		public RuntimePlatform Platform;

		public ExternalResource Path;
	}
}
