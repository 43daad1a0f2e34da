// Stand-in for the engine's UnityEngine.Input, Touch and TouchPhase (outside code, not in this
// repository): plain state that the host or a test sets before a frame.
namespace UnityEngine {
	public static class Input {
		static Touch[] currentTouches = new Touch[0];

		public static Touch[] touches {
			get { return (Touch[])currentTouches.Clone(); }
			set { currentTouches = value ?? new Touch[0]; }
		}

		public static Vector3 mousePosition { get; set; }

		public static Vector2 mouseScrollDelta { get; set; }

		/// <summary>Which mouse buttons are held (0 left, 1 right, 2 middle).</summary>
		public static bool[] mouseButtons { get; } = new bool[3];

		public static bool GetMouseButton(int button) {
			return mouseButtons[button];
		}

	}

	public struct Touch {
		public Vector2 position { get; set; }

		public Vector2 deltaPosition { get; set; }

		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
