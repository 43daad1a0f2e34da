namespace Slash.Unity.GestureInput.Gestures.Pinch {

	/// <summary>
	/// Receives pinches over it. Returns true when the pinch is consumed.
	/// </summary>
	public interface IPinchHandler {
		bool OnPinch(PinchEventData eventData);
	}

}
