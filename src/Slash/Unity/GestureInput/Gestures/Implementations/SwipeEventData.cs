namespace Slash.Unity.GestureInput.Gestures.Implementations {

	public class SwipeEventData : IGestureData {
		/// <summary>
		/// One of Up, Down, Left, Right.
		/// </summary>
		public SwipeDirection Direction { get; set; }
	}

	/// <summary>
	/// Receives swipes that started over it. Returns true when the swipe is consumed.
	/// </summary>
	public interface ISwipeHandler {
		bool OnSwipe(SwipeEventData eventData);
	}

}
