using UnityEngine;

namespace Slash.Unity.GestureInput.Gestures.Drag {

	/// <summary>
	/// A drag starts: the pointer has moved beyond the drag threshold while pressed.
	/// </summary>
	public class BeginDragEventData : IGestureData {
		/// <summary>
		/// World position where the pointer was pressed.
		/// </summary>
		public Vector3 WorldPosition { get; set; }
	}

	/// <summary>
	/// One drag step.
	/// </summary>
	public class DragEventData : IGestureData {
		/// <summary>
		/// Current world position of the pointer.
		/// </summary>
		public Vector3 WorldPosition { get; set; }

		/// <summary>
		/// World movement since the previous drag step (or since the press for the first step).
		/// </summary>
		public Vector3 WorldDelta { get; set; }
	}

	/// <summary>
	/// The pointer was released, the drag is over.
	/// </summary>
	public class EndDragEventData : IGestureData {
		public Vector3 WorldPosition { get; set; }
	}

}
