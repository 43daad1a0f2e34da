namespace Slash.Unity.GestureInput.Gestures {

	/// <summary>
	/// Marks the data of one detected gesture, as handed to the handlers under the pointer.
	/// </summary>
	public interface IGestureData {
	}

}
