using System;

namespace Slash.Unity.GestureInput.Gestures.Implementations {

	/// <summary>
	/// Direction of a swipe on screen; flags so that sources can mask several.
	/// </summary>
	[Flags]
	public enum SwipeDirection {
		None = 0,
		Up = 1,
		Down = 2,
		Left = 4,
		Right = 8
	}

}
