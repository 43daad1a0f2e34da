// Stand-in for the engine's web requests in UnityEngine.Networking (UnityWebRequest,
// UnityWebRequestAsyncOperation, UnityWebRequestAssetBundle, DownloadHandler,
// DownloadHandlerBuffer, DownloadHandlerAssetBundle; outside code, not in this repository).
// Requests really go over HTTP (HttpClient) or read file:// URLs (and plain paths), on a worker
// thread; the operation from SendWebRequest is done once the request has finished, so a coroutine
// can yield it. Errors are real: no connection or no file sets isNetworkError, a status of 400 or
// more sets isHttpError; error holds the message. Asset bundles requested with a version are
// cached under <persistent data>/AssetBundleCache and reused while the version matches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking {
	public class UnityWebRequest : IDisposable {
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";

		static readonly HttpClient Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

		byte[] body;
		string contentType;
		Task task;

		public UnityWebRequest(string url, string method) {
			this.url = url;
			this.method = method;
		}

		public string url { get; set; }

		public string method { get; set; }

		/// <summary>Seconds before the request gives up; 0 waits as long as it takes.</summary>
		public int timeout { get; set; }

		public DownloadHandler downloadHandler { get; set; }

		public bool isDone { get { return this.task != null && this.task.IsCompleted; } }

		public bool isNetworkError { get; private set; }

		public bool isHttpError { get; private set; }

		/// <summary>Null while there is no error.</summary>
		public string error { get; private set; }

		public long responseCode { get; private set; }

		/// <summary>Bytes received over the network (0 for a bundle served from the cache).</summary>
		public ulong downloadedBytes { get; private set; }

		/// <summary>Cache version of an asset bundle request; 0 for none.</summary>
		internal uint CacheVersion { get; set; }

		public static UnityWebRequest Get(string uri) {
			return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerBuffer() };
		}

		public static UnityWebRequest Post(string uri, WWWForm formData) {
			return new UnityWebRequest(uri, kHttpVerbPOST) {
				downloadHandler = new DownloadHandlerBuffer(),
				body = formData.data,
				contentType = "application/x-www-form-urlencoded"
			};
		}

		public UnityWebRequestAsyncOperation SendWebRequest() {
			if (this.task != null) {
				throw new InvalidOperationException("UnityWebRequest has already been sent");
			}
			// Read on the calling thread: the setting may differ per thread in tests.
			string cacheFolder = this.CacheVersion > 0 ? Path.Combine(Application.persistentDataPath, "AssetBundleCache") : null;
			this.task = Task.Run(() => this.Run(cacheFolder));
			return new UnityWebRequestAsyncOperation(this, this.task);
		}

		public void Abort() {
		}

		public void Dispose() {
		}

		async Task Run(string cacheFolder) {
			try {
				byte[] data;
				string cacheFile = cacheFolder == null ? null : CacheFile(cacheFolder, this.url, this.CacheVersion);
				bool cached = cacheFile != null && File.Exists(cacheFile);
				if (cached) {
					data = File.ReadAllBytes(cacheFile);
					this.responseCode = 200;
				} else {
					data = await this.Fetch();
				}
				if (data == null || this.downloadHandler == null) {
					return;
				}
				// A response that can't be processed sets only the error, as in the engine.
				this.error = this.downloadHandler.Complete(data);
				if (this.error == null && cacheFile != null && !cached) {
					WriteCache(cacheFile, data);
				}
			}
			catch (Exception exception) {
				this.isNetworkError = true;
				this.error = exception.Message;
			}
		}

		/// <summary>The response body, or null after setting the error flags.</summary>
		async Task<byte[]> Fetch() {
			Uri uri;
			if (!Uri.TryCreate(this.url, UriKind.Absolute, out uri) && !Uri.TryCreate(Path.GetFullPath(this.url), UriKind.Absolute, out uri)) {
				this.Fail(true, "Cannot resolve destination host: malformed URL '" + this.url + "'");
				return null;
			}
			if (uri.IsFile) {
				if (!File.Exists(uri.LocalPath)) {
					this.Fail(true, "Cannot connect to destination host: file not found '" + uri.LocalPath + "'");
					return null;
				}
				byte[] fileData = File.ReadAllBytes(uri.LocalPath);
				this.responseCode = 200;
				this.downloadedBytes = (ulong)fileData.Length;
				return fileData;
			}
			var message = new HttpRequestMessage(new HttpMethod(this.method), uri);
			if (this.body != null) {
				message.Content = new ByteArrayContent(this.body);
				message.Content.Headers.TryAddWithoutValidation("Content-Type", this.contentType);
			}
			HttpResponseMessage response;
			using (var cancel = new CancellationTokenSource()) {
				if (this.timeout > 0) {
					cancel.CancelAfter(TimeSpan.FromSeconds(this.timeout));
				}
				try {
					response = await Client.SendAsync(message, cancel.Token);
				}
				catch (TaskCanceledException) {
					this.Fail(true, "Request timeout");
					return null;
				}
				catch (HttpRequestException exception) {
					this.Fail(true, "Cannot connect to destination host: " + exception.Message);
					return null;
				}
			}
			using (response) {
				this.responseCode = (long)response.StatusCode;
				byte[] data = await response.Content.ReadAsByteArrayAsync();
				this.downloadedBytes = (ulong)data.Length;
				if (this.responseCode >= 400) {
					this.Fail(false, string.Format("HTTP/{0} {1} {2}", response.Version, this.responseCode, response.ReasonPhrase));
					this.downloadHandler?.Complete(data);
					return null;
				}
				return data;
			}
		}

		void Fail(bool network, string message) {
			this.isNetworkError = network;
			this.isHttpError = !network;
			this.error = message;
		}

		static string CacheFile(string folder, string url, uint version) {
			byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(url));
			return Path.Combine(folder, Convert.ToHexString(hash) + "_" + version + ".zip");
		}

		/// <summary>Keeps one cached version per URL.</summary>
		static void WriteCache(string cacheFile, byte[] data) {
			string folder = Path.GetDirectoryName(cacheFile);
			Directory.CreateDirectory(folder);
			string prefix = Path.GetFileName(cacheFile).Split('_')[0] + "_";
			foreach (string old in Directory.GetFiles(folder, prefix + "*.zip")) {
				File.Delete(old);
			}
			File.WriteAllBytes(cacheFile, data);
		}
	}

	/// <summary>The operation of a sent request: done when the request has finished.</summary>
	public class UnityWebRequestAsyncOperation : AsyncOperation {
		internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest, Task task) : base(task) {
			this.webRequest = webRequest;
		}

		public UnityWebRequest webRequest { get; private set; }
	}

	public class DownloadHandler {
		byte[] received;

		public byte[] data { get { return this.received; } }

		/// <summary>The received bytes as UTF-8 text; null before anything arrived.</summary>
		public string text { get { return this.received == null ? null : Encoding.UTF8.GetString(this.received); } }

		public bool isDone { get; private set; }

		/// <summary>Takes the whole response; returns an error message when it can't be processed.</summary>
		internal virtual string Complete(byte[] bytes) {
			this.received = bytes;
			this.isDone = true;
			return null;
		}
	}

	public class DownloadHandlerBuffer : DownloadHandler {
	}

	public class DownloadHandlerAssetBundle : DownloadHandler {
		public AssetBundle assetBundle { get; private set; }

		public static AssetBundle GetContent(UnityWebRequest www) {
			return (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
		}

		internal override string Complete(byte[] bytes) {
			base.Complete(bytes);
			this.assetBundle = AssetBundle.LoadFromMemory(bytes);
			return this.assetBundle == null ? "Failed to decompress data for the AssetBundle" : null;
		}
	}

	public static class UnityWebRequestAssetBundle {
		public static UnityWebRequest GetAssetBundle(string uri) {
			return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET) { downloadHandler = new DownloadHandlerAssetBundle() };
		}

		/// <summary>With a version above 0 the bundle is cached; the CRC is not checked.</summary>
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) {
			UnityWebRequest request = GetAssetBundle(uri);
			request.CacheVersion = version;
			return request;
		}
	}
}
