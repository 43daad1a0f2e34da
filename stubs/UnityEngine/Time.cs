// Stand-in for the engine's UnityEngine.Time (outside code, not in this repository): frame time as
// advanced by `Engine.RunFrame` (a fixed step per frame unless the host passes another).
namespace UnityEngine {
	public static class Time {
		public static float time { get; private set; }

		public static float deltaTime { get; private set; }

		public static int frameCount { get; private set; }

		internal static void Advance(float delta) {
			frameCount++;
			deltaTime = delta;
			time += delta;
		}

		internal static void Reset() {
			time = deltaTime = 0;
			frameCount = 0;
		}
	}
}
