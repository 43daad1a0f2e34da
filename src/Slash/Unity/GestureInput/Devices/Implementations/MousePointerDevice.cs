using System;
using UnityEngine;

namespace Slash.Unity.GestureInput.Devices.Implementations {

	/// <summary>
	/// The mouse as pointer, read from UnityEngine.Input. The UI lives on a screen-space canvas,
	/// so the world position is the screen position (one unit per pixel). On the kiosk's touch
	/// screen a touch arrives as the left button, so that button is named "Tap".
	/// </summary>
	[Serializable]
	public class MousePointerDevice : IPointerDevice {
		private static readonly string[] ButtonNames = { "Tap", "Right", "Middle" };

		public Vector2 ScreenPosition {
			get { return Input.mousePosition; }
		}

		public Vector3 WorldPosition {
			get { return Input.mousePosition; }
		}

		public string PressedButton {
			get {
				for(int i = 0; i < ButtonNames.Length; i++) {
					if(Input.GetMouseButton(i)) {
						return ButtonNames[i];
					}
				}
				return null;
			}
		}
	}

}
