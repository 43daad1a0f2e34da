// Stand-in for the engine's UnityEngine.Screen and Resolution (outside code, not in this repository):
// plain state; SetResolution sets the size and fullscreen flag.
namespace UnityEngine {
	public static class Screen {
		public static int width { get; set; } = 1920;

		public static int height { get; set; } = 1080;

		public static float dpi { get; set; } = 96f;

		public static bool fullScreen { get; set; }

		/// <summary>Supported resolutions, lowest to highest.</summary>
		public static Resolution[] resolutions { get; set; } = {
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 }
		};

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public struct Resolution {
		public int width { get; set; }

		public int height { get; set; }

		public int refreshRate { get; set; }

		public override string ToString() {
			return width + " x " + height + " @ " + refreshRate + "Hz";
		}
	}
}
