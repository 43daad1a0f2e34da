using System;
using Slash.Unity.GestureInput.Gestures.Implementations;
using Slash.Unity.GestureInput.Gestures.Trigger;
using UnityEngine;
using UnityEngine.Events;

namespace Slash.Unity.GestureInput.Sources {

	/// <summary>
	/// Passes every trigger on it to the Click event, with the button and how far the pointer
	/// moved, and consumes it.
	/// </summary>
	public class ClickSource : MonoBehaviour, ITriggerHandler {
		public ClickEvent Click = new ClickEvent();

		public bool OnTrigger(TriggerEventData eventData) {
			this.Click.Invoke(new ClickEventData { Button = eventData.Button, MoveDistance = eventData.MoveDistance });
			return true;
		}

		[Serializable]
		public class ClickEventData {
			public string Button;

			/// <summary>
			/// How far the pointer moved while pressed (in mm).
			/// </summary>
			public float MoveDistance;
		}

		[Serializable]
		public class ClickEvent : UnityEvent<ClickEventData> {
		}
	}

}
