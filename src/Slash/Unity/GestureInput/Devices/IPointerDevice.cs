using UnityEngine;

namespace Slash.Unity.GestureInput.Devices {

	/// <summary>
	/// A pointer (mouse, finger) as the gesture module reads it each frame.
	/// </summary>
	public interface IPointerDevice {
		/// <summary>
		/// Position on screen (in pixels).
		/// </summary>
		Vector2 ScreenPosition { get; }

		/// <summary>
		/// Position in the world the pointer points at.
		/// </summary>
		Vector3 WorldPosition { get; }

		/// <summary>
		/// Name of the button held down, null while none is.
		/// </summary>
		string PressedButton { get; }
	}

}
