// The host: builds the root scene and runs the engine's frame loop until stopped (Ctrl+C), or for
// the number of frames given as the first argument. The engine stand-in prints the log.
using System;
using System.Threading;
using UnityEngine;

namespace Belterex.Catalog.Host {
	public static class Program {
		public static void Main(string[] args) {
			int frames = args.Length > 0 ? int.Parse(args[0]) : -1;
			bool stopped = false;
			Console.CancelKeyPress += (sender, e) => {
				e.Cancel = true;
				stopped = true;
			};

			RootScene.Build();
			for (int frame = 0; !stopped && frame != frames; ++frame) {
				Engine.RunFrame();
				Thread.Sleep(16);
			}
			Engine.Reset();
		}
	}
}
