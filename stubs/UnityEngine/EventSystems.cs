// Stand-in for the engine's UnityEngine.EventSystems namespace (outside code, not in this
// repository): src/ imports it in two files and uses nothing from it; the root scene's event system
// finds the objects under a screen position for the gesture module. Nothing is laid out or drawn
// here, so the scene (the host or a test) gives objects their screen rectangles: the active objects
// whose rectangle holds the position are under it, the one placed last on top.
namespace UnityEngine.EventSystems {
	using System.Collections.Generic;
	using System.Linq;

	public interface IEventSystemHandler {
	}

	public class EventSystem : MonoBehaviour {
		readonly List<KeyValuePair<GameObject, Rect>> screenRects = new List<KeyValuePair<GameObject, Rect>>();

		/// <summary>Places the object on screen (again, then on top).</summary>
		public void SetScreenRect(GameObject gameObject, Rect rect) {
			this.screenRects.RemoveAll(entry => entry.Key == gameObject);
			this.screenRects.Add(new KeyValuePair<GameObject, Rect>(gameObject, rect));
		}

		/// <summary>The active objects under the screen position, topmost first.</summary>
		public IEnumerable<GameObject> RaycastAll(Vector2 screenPosition) {
			return this.screenRects.Where(entry => entry.Key.activeInHierarchy && entry.Value.Contains(screenPosition))
				.Select(entry => entry.Key).Reverse().ToList();
		}
	}
}
