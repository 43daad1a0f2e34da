using Slash.Unity.GestureInput.Devices;
using UnityEngine;

namespace Slash.Unity.GestureInput.Modules {

	/// <summary>
	/// Follows the touches of one pointer: a touch lasts from the frame a button goes down until
	/// the frame it is released. Updated by the gesture module once a frame, before its recognizers.
	/// </summary>
	public class PointerTouchDetection {
		/// <summary>
		/// Used when the screen reports no dpi.
		/// </summary>
		private const float DefaultDpi = 96f;

		public bool IsTouching { get; private set; }

		/// <summary>
		/// The touch started this frame.
		/// </summary>
		public bool TouchBegan { get; private set; }

		/// <summary>
		/// The touch ended this frame (Position is where it was released).
		/// </summary>
		public bool TouchEnded { get; private set; }

		public string Button { get; private set; }

		public Vector2 StartPosition { get; private set; }

		public Vector2 Position { get; private set; }

		public Vector3 StartWorldPosition { get; private set; }

		public Vector3 WorldPosition { get; private set; }

		/// <summary>
		/// Farthest distance from the start the pointer reached during the touch (in mm).
		/// </summary>
		public float MaxMoveDistance { get; private set; }

		public static float ToMillimeters(float pixels) {
			float dpi = Screen.dpi > 0 ? Screen.dpi : DefaultDpi;
			return pixels * 25.4f / dpi;
		}

		public void Update(IPointerDevice pointer) {
			string button = pointer != null ? pointer.PressedButton : null;
			bool wasTouching = this.IsTouching;
			this.IsTouching = button != null;
			this.TouchBegan = this.IsTouching && !wasTouching;
			this.TouchEnded = !this.IsTouching && wasTouching;
			if(pointer == null) {
				return;
			}

			this.Position = pointer.ScreenPosition;
			this.WorldPosition = pointer.WorldPosition;
			if(this.TouchBegan) {
				this.Button = button;
				this.StartPosition = this.Position;
				this.StartWorldPosition = this.WorldPosition;
				this.MaxMoveDistance = 0;
			}
			if(this.IsTouching || this.TouchEnded) {
				this.MaxMoveDistance = System.Math.Max(this.MaxMoveDistance,
					ToMillimeters(Vector2.Distance(this.StartPosition, this.Position)));
			}
		}
	}

}
