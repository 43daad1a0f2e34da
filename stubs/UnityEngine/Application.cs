// Stand-in for the engine's UnityEngine.Application, RuntimePlatform and PlayerPrefs (outside code,
// not in this repository). Paths and identity come from environment variables, with defaults:
//   CALSAZA_PERSISTENT_DATA_PATH   (default: <local app data>/Calsaza; created when read)
//   CALSAZA_STREAMING_ASSETS_PATH  (default: <program folder>/StreamingAssets)
//   CALSAZA_PLATFORM               (a RuntimePlatform name; default from the running OS)
//   CALSAZA_MOBILE                 (1: a mobile device, such as a web build in a phone's browser)
//   CALSAZA_VERSION, CALSAZA_IDENTIFIER
// PlayerPrefs are kept in PlayerPrefs.json under the persistent data path.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public static class Application {
		/// <summary>Every URL passed to OpenURL, in order (stand-in: nothing is opened).</summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		public static string persistentDataPath {
			get {
				string path = Setting("CALSAZA_PERSISTENT_DATA_PATH",
						Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Calsaza"));
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath {
			get { return Setting("CALSAZA_STREAMING_ASSETS_PATH", Path.Combine(AppContext.BaseDirectory, "StreamingAssets")); }
		}

		public static RuntimePlatform platform {
			get {
				string name = Environment.GetEnvironmentVariable("CALSAZA_PLATFORM");
				if (!string.IsNullOrEmpty(name) && Enum.TryParse(name, true, out RuntimePlatform configured)) {
					return configured;
				}
				if (OperatingSystem.IsWindows()) {
					return RuntimePlatform.WindowsPlayer;
				}
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		public static bool isMobilePlatform {
			get {
				RuntimePlatform p = platform;
				return p == RuntimePlatform.IPhonePlayer || p == RuntimePlatform.Android || Setting("CALSAZA_MOBILE", "0") == "1";
			}
		}

		public static string version { get { return Setting("CALSAZA_VERSION", "1.0"); } }

		public static string identifier { get { return Setting("CALSAZA_IDENTIFIER", "com.belterex.calsaza"); } }

		public static void OpenURL(string url) {
			OpenedUrls.Add(url);
			Debug.LogFormat("OpenURL: {0}", url);
		}

		static string Setting(string name, string defaultValue) {
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? defaultValue : value;
		}
	}

	public static class PlayerPrefs {
		static readonly object Gate = new object();
		static Dictionary<string, string> values;
		static string loadedFile;

		public static int GetInt(string key, int defaultValue = 0) {
			string text = Get(key);
			return text != null && int.TryParse(text, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }

		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

		public static bool HasKey(string key) { return Get(key) != null; }

		public static void DeleteKey(string key) {
			lock (Gate) {
				if (Values().Remove(key)) {
					Save();
				}
			}
		}

		public static void DeleteAll() {
			lock (Gate) {
				Values().Clear();
				Save();
			}
		}

		/// <summary>Writes the values to the file; every Set already does.</summary>
		public static void Save() {
			lock (Gate) {
				Values();
				File.WriteAllText(loadedFile, JsonConvert.SerializeObject(values, Formatting.Indented));
			}
		}

		static string Get(string key) {
			lock (Gate) {
				return Values().TryGetValue(key, out string text) ? text : null;
			}
		}

		static void Set(string key, string text) {
			lock (Gate) {
				Values()[key] = text;
				Save();
			}
		}

		static string FilePath() {
			return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		}

		/// <summary>The values of the current persistent data folder, read again when the folder changes.</summary>
		static Dictionary<string, string> Values() {
			string file = FilePath();
			if (values == null || file != loadedFile) {
				values = File.Exists(file)
						? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) ?? new Dictionary<string, string>()
						: new Dictionary<string, string>();
				loadedFile = file;
			}
			return values;
		}
	}
}
