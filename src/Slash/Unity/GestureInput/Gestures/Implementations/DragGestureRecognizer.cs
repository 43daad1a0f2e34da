using System;
using System.Collections.Generic;
using Slash.Unity.GestureInput.Devices;
using Slash.Unity.GestureInput.Gestures.Drag;
using Slash.Unity.GestureInput.Modules;
using UnityEngine;

namespace Slash.Unity.GestureInput.Gestures.Implementations {

	/// <summary>
	/// A touch that moves at least MinDistance from its start begins a drag at the start. The drag
	/// handler that consumes the begin gets every following move and the release.
	/// </summary>
	[Serializable]
	public class DragGestureRecognizer : GestureRecognizer<BeginDragEventData> {
		[Tooltip("Distance the pointer has to move to start a drag (in mm)")]
		public float MinDistance = 2f;

		private PointerTouchDetection touchDetection;

		private IPointerDevice pointer;

		private IDragHandler dragHandler;

		/// <summary>
		/// A drag was tried for the current touch (begun or refused by every handler).
		/// </summary>
		private bool dragTried;

		private Vector3 lastWorldPosition;

		public void Init(IPointerDevice pointer, PointerTouchDetection touchDetection) {
			this.pointer = pointer;
			this.touchDetection = touchDetection;
		}

		public override IEnumerable<RegisteredInputSource> GetInputSources() {
			yield return new RegisteredInputSource<IDragHandler, BeginDragEventData>(
				(source, data) => source.OnBeginDrag(data));
		}

		public override void Process() {
			if(this.pointer == null || this.touchDetection == null) {
				return;
			}
			PointerTouchDetection touch = this.touchDetection;
			if(touch.TouchBegan) {
				this.dragTried = false;
			}

			if(touch.IsTouching && !this.dragTried && touch.MaxMoveDistance >= this.MinDistance) {
				this.dragTried = true;
				var beginData = new BeginDragEventData { WorldPosition = touch.StartWorldPosition };
				this.dragHandler = this.OnGestureDetected(beginData, touch.StartPosition) as IDragHandler;
				this.lastWorldPosition = touch.StartWorldPosition;
			}

			if(this.dragHandler == null) {
				return;
			}

			Vector3 worldPosition = this.pointer.WorldPosition;
			if(worldPosition != this.lastWorldPosition) {
				this.dragHandler.OnDrag(new DragEventData {
					WorldPosition = worldPosition,
					WorldDelta = worldPosition - this.lastWorldPosition
				});
				this.lastWorldPosition = worldPosition;
			}

			if(!touch.IsTouching) {
				IDragHandler handler = this.dragHandler;
				this.dragHandler = null;
				handler.OnEndDrag(new EndDragEventData { WorldPosition = worldPosition });
			}
		}
	}

}
