// Stand-in for the engine's UnityEngine.AssetBundle, AssetBundleRequest, TextAsset and Resources
// (outside code, not in this repository). An asset bundle here is a zip file with one entry per
// asset; an asset's name is the entry's file name without folder and extension (so several
// "MetaData" assets may sit in different folders). Entries holding a PNG or JPG are textures
// (Texture2D), all others are text assets (their text/bytes). Assets load synchronously; the
// Async variants return an operation that is done at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public class TextAsset : Object {
		readonly byte[] data;

		public TextAsset() : this(string.Empty) {
		}

		public TextAsset(string text) {
			this.data = Encoding.UTF8.GetBytes(text ?? string.Empty);
		}

		internal TextAsset(byte[] bytes) {
			this.data = bytes ?? new byte[0];
		}

		public byte[] bytes { get { return this.data; } }

		/// <summary>The bytes as UTF-8, without a byte order mark.</summary>
		public string text {
			get {
				int skip = this.data.Length >= 3 && this.data[0] == 0xEF && this.data[1] == 0xBB && this.data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(this.data, skip, this.data.Length - skip);
			}
		}

		public override string ToString() {
			return this.text;
		}
	}

	public class AssetBundle : Object {
		readonly List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		bool unloaded;

		AssetBundle() {
		}

		/// <summary>Opens a zip archive held in memory; null when the data is not a zip archive.</summary>
		public static AssetBundle LoadFromMemory(byte[] binary) {
			if (binary == null) {
				return null;
			}
			try {
				var bundle = new AssetBundle();
				using (var archive = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read)) {
					foreach (ZipArchiveEntry entry in archive.Entries) {
						if (entry.FullName.EndsWith("/")) {
							continue;
						}
						using (Stream stream = entry.Open()) {
							var content = new MemoryStream();
							stream.CopyTo(content);
							bundle.entries.Add(new KeyValuePair<string, byte[]>(entry.FullName, content.ToArray()));
						}
					}
				}
				return bundle;
			}
			catch (InvalidDataException) {
				return null;
			}
		}

		public static AssetBundle LoadFromFile(string path) {
			return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;
		}

		public string[] GetAllAssetNames() {
			return this.entries.Select(entry => AssetName(entry.Key)).ToArray();
		}

		public bool Contains(string name) {
			return !this.unloaded && this.entries.Any(entry => Matches(entry.Key, name));
		}

		/// <summary>The first asset with that name and of that type; null when there is none.</summary>
		public Object LoadAsset(string name, Type type) {
			if (this.unloaded || string.IsNullOrEmpty(name)) {
				return null;
			}
			foreach (var entry in this.entries.Where(entry => Matches(entry.Key, name))) {
				Object asset = this.Load(entry);
				if (asset != null && type.IsInstanceOfType(asset)) {
					return asset;
				}
			}
			return null;
		}

		public T LoadAsset<T>(string name) where T : Object {
			return (T)this.LoadAsset(name, typeof(T));
		}

		public Object[] LoadAllAssets(Type type) {
			if (this.unloaded) {
				return new Object[0];
			}
			return this.entries.Select(this.Load).Where(asset => asset != null && type.IsInstanceOfType(asset)).ToArray();
		}

		public T[] LoadAllAssets<T>() where T : Object {
			return this.LoadAllAssets(typeof(T)).Cast<T>().ToArray();
		}

		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object {
			Object asset = this.LoadAsset(name, typeof(T));
			return new AssetBundleRequest(asset, asset == null ? new Object[0] : new[] { asset });
		}

		public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object {
			Object[] assets = this.LoadAllAssets(typeof(T));
			return new AssetBundleRequest(assets.FirstOrDefault(), assets);
		}

		/// <summary>Frees the bundle; with true the assets loaded from it are destroyed as well.</summary>
		public void Unload(bool unloadAllLoadedObjects) {
			this.unloaded = true;
			if (unloadAllLoadedObjects) {
				foreach (Object asset in this.loaded.Values.Where(asset => asset != null)) {
					asset.destroyed = true;
				}
			}
			this.loaded.Clear();
		}

		Object Load(KeyValuePair<string, byte[]> entry) {
			if (this.loaded.TryGetValue(entry.Key, out Object asset)) {
				return asset;
			}
			if (IsImage(entry.Value)) {
				var texture = new Texture2D(0, 0);
				asset = texture.LoadImage(entry.Value) ? texture : null;
			} else {
				asset = new TextAsset(entry.Value);
			}
			if (asset != null) {
				asset.name = AssetName(entry.Key);
			}
			this.loaded[entry.Key] = asset;
			return asset;
		}

		static bool IsImage(byte[] data) {
			bool png = data.Length >= 8 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47;
			bool jpg = data.Length >= 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF;
			return png || jpg;
		}

		static string AssetName(string entryPath) {
			return Path.GetFileNameWithoutExtension(entryPath);
		}

		/// <summary>An asset is found by its name or by its whole entry path, ignoring case.</summary>
		static bool Matches(string entryPath, string name) {
			return string.Equals(AssetName(entryPath), name, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(entryPath, name, StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>Result of an asynchronous asset load; done when created.</summary>
	public class AssetBundleRequest : AsyncOperation {
		internal AssetBundleRequest(Object asset, Object[] allAssets) {
			this.asset = asset;
			this.allAssets = allAssets;
		}

		public Object asset { get; private set; }

		public Object[] allAssets { get; private set; }
	}

	public static class Resources {
		/// <summary>Nothing to collect here: an operation that is done at once.</summary>
		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation();
		}
	}
}
