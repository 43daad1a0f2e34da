// Stand-in for the focus handler interface of Slash.Unity.Common (outside code, not in this
// repository), as src/ uses it (BlockAllGestures): OnFocusGained/OnFocusLost return true when consumed.
namespace Slash.Unity.Common.Input.Handlers {
	public class FocusGainedEventData {
	}

	public class FocusLostEventData {
	}

	public interface IFocusHandler {
		bool OnFocusGained(FocusGainedEventData eventData);

		bool OnFocusLost(FocusLostEventData eventData);
	}
}
