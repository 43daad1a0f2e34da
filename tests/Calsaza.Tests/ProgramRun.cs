using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belterex.Catalog.Host;
using Slash.Unity.StrangeIoC.Modules;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belterex.Catalog.Tests {
	/// <summary>
	/// Starts the program as the host does (root scene, frame loop) with its own temp data folders,
	/// and keeps the log.
	/// </summary>
	public sealed class ProgramRun : IDisposable {
		public readonly List<string> Log = new List<string>();

		public readonly string PersistentDataPath;

		public readonly string StreamingAssetsPath;

		public readonly ModuleContextView Root;

		public ProgramRun() {
			Engine.Reset();
			string folder = Path.Combine(Path.GetTempPath(), "calsaza-" + Guid.NewGuid().ToString("N"));
			this.PersistentDataPath = Directory.CreateDirectory(Path.Combine(folder, "persistent")).FullName;
			this.StreamingAssetsPath = Directory.CreateDirectory(Path.Combine(folder, "streaming")).FullName;
			Environment.SetEnvironmentVariable("CALSAZA_PERSISTENT_DATA_PATH", this.PersistentDataPath);
			Environment.SetEnvironmentVariable("CALSAZA_STREAMING_ASSETS_PATH", this.StreamingAssetsPath);
			Debug.Logged += this.OnLogged;
			this.Root = RootScene.Build();
		}

		public IEnumerable<string> Errors {
			get { return this.Log.Where(line => line.StartsWith("[Error]") || line.StartsWith("[Exception]")); }
		}

		public void RunUntil(Func<bool> condition, int maxFrames = 3000) {
			Assert.True(Engine.RunUntil(condition, maxFrames), "condition not met; log:\n" + string.Join("\n", this.Log));
		}

		public void RunFrames(int count) {
			Engine.RunUntil(() => false, count);
		}

		public void Dispose() {
			Engine.Reset();
			Debug.Logged -= this.OnLogged;
			Environment.SetEnvironmentVariable("CALSAZA_PERSISTENT_DATA_PATH", null);
			Environment.SetEnvironmentVariable("CALSAZA_STREAMING_ASSETS_PATH", null);
			Directory.Delete(Path.GetDirectoryName(this.PersistentDataPath), true);
		}

		private void OnLogged(LogType type, string message) {
			lock (this.Log) {
				this.Log.Add(type == LogType.Log ? message : string.Format("[{0}] {1}", type, message));
			}
		}
	}
}
