using System;
using Slash.Unity.GestureInput.Gestures.Drag;
using UnityEngine;

namespace Slash.Unity.GestureInput.Dragging {

	/// <summary>
	/// Moves DragRoot along its local x between MinPosition and MaxPosition while it is dragged.
	/// </summary>
	public class TransformHorizontalDragger : MonoBehaviour, IDragHandler {
		public Transform DragRoot;

		public float MinPosition;

		public float MaxPosition;

		private bool isControlled;

		public event Action PositionChanged;

		/// <summary>
		/// Fires when a drag begins or ends.
		/// </summary>
		public event Action ControlStateChanged;

		/// <summary>
		/// Whether the user drags it now.
		/// </summary>
		public bool IsControlled {
			get { return this.isControlled; }
			private set {
				if(this.isControlled == value) {
					return;
				}
				this.isControlled = value;
				this.ControlStateChanged?.Invoke();
			}
		}

		public float Position {
			get { return this.DragRoot.localPosition.x; }
		}

		/// <summary>
		/// Position between MinPosition (0) and MaxPosition (1); 0 for an empty range.
		/// </summary>
		public float PositionRatio {
			get {
				float range = this.MaxPosition - this.MinPosition;
				return range != 0 ? (this.Position - this.MinPosition) / range : 0;
			}
		}

		public void MoveTo(float position) {
			position = System.Math.Max(this.MinPosition, System.Math.Min(this.MaxPosition, position));
			Vector3 localPosition = this.DragRoot.localPosition;
			localPosition.x = position;
			this.DragRoot.localPosition = localPosition;
			this.OnPositionChanged();
		}

		/// <summary>
		/// Tells the listeners that DragRoot moved; also called by tweens that move it.
		/// </summary>
		public void OnPositionChanged() {
			this.PositionChanged?.Invoke();
		}

		public bool OnBeginDrag(BeginDragEventData eventData) {
			if(this.DragRoot == null) {
				return false;
			}
			this.IsControlled = true;
			return true;
		}

		public bool OnDrag(DragEventData eventData) {
			if(!this.IsControlled) {
				return false;
			}
			this.MoveTo(this.Position + eventData.WorldDelta.x);
			return true;
		}

		public bool OnEndDrag(EndDragEventData eventData) {
			this.IsControlled = false;
			return true;
		}
	}

}
