using System;
using System.Collections.Generic;
using Slash.Unity.GestureInput.Modules;
using UnityEngine;

namespace Slash.Unity.GestureInput.Gestures.Implementations {

	/// <summary>
	/// A touch released at least MinDistance from its start is a swipe in the direction it moved
	/// most, handed to the swipe handlers where it started.
	/// </summary>
	[Serializable]
	public class SwipeGestureRecognizer : GestureRecognizer<SwipeEventData> {
		[Tooltip("Distance the pointer has to move to be a swipe (in mm)")]
		public float MinDistance = 10f;

		private PointerTouchDetection touchDetection;

		public void Init(PointerTouchDetection touchDetection) {
			this.touchDetection = touchDetection;
		}

		public override IEnumerable<RegisteredInputSource> GetInputSources() {
			yield return new RegisteredInputSource<ISwipeHandler, SwipeEventData>(
				(source, data) => source.OnSwipe(data));
		}

		public override void Process() {
			if(this.touchDetection == null || !this.touchDetection.TouchEnded) {
				return;
			}

			Vector2 move = this.touchDetection.Position - this.touchDetection.StartPosition;
			if(PointerTouchDetection.ToMillimeters(move.magnitude) < this.MinDistance) {
				return;
			}

			// Screen y grows upwards.
			SwipeDirection direction = System.Math.Abs(move.x) >= System.Math.Abs(move.y)
				? (move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left)
				: (move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
			this.OnGestureDetected(new SwipeEventData { Direction = direction }, this.touchDetection.StartPosition);
		}
	}

}
