namespace Slash.Unity.GestureInput.Gestures.Implementations {

	/// <summary>
	/// A press and release of the pointer (tap or click).
	/// </summary>
	public class TriggerEventData : IGestureData {
		/// <summary>
		/// Name of the pointer button that was pressed (e.g. "Tap").
		/// </summary>
		public string Button { get; set; }

		/// <summary>
		/// Farthest distance the pointer moved from the press while it was down (in mm).
		/// </summary>
		public float MoveDistance { get; set; }
	}

}
