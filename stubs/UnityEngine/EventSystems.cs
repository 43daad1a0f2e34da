// Stand-in for the engine's UnityEngine.EventSystems namespace (outside code, not in this
// repository): src/ imports it in two files and uses nothing from it, so only the namespace is here.
namespace UnityEngine.EventSystems {
	public interface IEventSystemHandler {
	}
}
