using Slash.Unity.GestureInput.Gestures.Implementations;

namespace Slash.Unity.GestureInput.Gestures.Trigger {

	/// <summary>
	/// Receives taps/clicks over it. Returns true when the trigger is consumed.
	/// </summary>
	public interface ITriggerHandler {
		bool OnTrigger(TriggerEventData eventData);
	}

}
