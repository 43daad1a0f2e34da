using System;
using System.Collections.Generic;
using Slash.Unity.GestureInput.Devices;
using Slash.Unity.GestureInput.Gestures.Trigger;
using Slash.Unity.GestureInput.Modules;
using UnityEngine;

namespace Slash.Unity.GestureInput.Gestures.Implementations {

	/// <summary>
	/// A press and release of the pointer that moved no farther than MoveThreshold is a trigger,
	/// handed to the trigger handlers where the press was. How far the pointer moved goes with it,
	/// so a source can be stricter.
	/// </summary>
	[Serializable]
	public class TriggerGestureRecognizer : GestureRecognizer<TriggerEventData> {
		[Tooltip("Distance the pointer may move between press and release (in mm); a longer move is no trigger")]
		public float MoveThreshold = 2f;

		private PointerTouchDetection touchDetection;

		private IPointerDevice pointer;

		public void Init(IPointerDevice pointer, PointerTouchDetection touchDetection) {
			this.pointer = pointer;
			this.touchDetection = touchDetection;
		}

		public override IEnumerable<RegisteredInputSource> GetInputSources() {
			yield return new RegisteredInputSource<ITriggerHandler, TriggerEventData>(
				(source, data) => source.OnTrigger(data));
		}

		public override void Process() {
			if(this.pointer == null || this.touchDetection == null || !this.touchDetection.TouchEnded ||
				this.touchDetection.MaxMoveDistance > this.MoveThreshold) {
				return;
			}

			var eventData = new TriggerEventData {
				Button = this.touchDetection.Button,
				MoveDistance = this.touchDetection.MaxMoveDistance
			};
			this.OnGestureDetected(eventData, this.touchDetection.StartPosition);
		}
	}

}
