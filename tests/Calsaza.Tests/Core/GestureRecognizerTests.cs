/*
 * Drives the application input module through simulated mouse frames and checks which gesture
 * reaches a target: a tap, a drag, or a drag followed by a swipe. GestureRecorder sits on the
 * target and logs each handler call as text. Touch performs one press, move and release over three
 * frames. Screen dpi is set to 25.4, so one pixel is one millimeter and the pixel moves read
 * directly as the distances in the test name.
 */
using System.Collections.Generic;
using Belterex.Catalog.Calsaza.Input;
using Slash.Unity.GestureInput.Gestures.Drag;
using Slash.Unity.GestureInput.Gestures.Implementations;
using Slash.Unity.GestureInput.Gestures.Trigger;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	/// <summary>Records the gestures handed to its object and consumes them.</summary>
	public class GestureRecorder : MonoBehaviour, ITriggerHandler, IDragHandler, ISwipeHandler {
		public readonly List<string> Gestures = new List<string>();

		public bool OnTrigger(TriggerEventData eventData) { this.Gestures.Add("trigger " + eventData.Button); return true; }

		public bool OnBeginDrag(BeginDragEventData eventData) { this.Gestures.Add("begin drag"); return true; }

		public bool OnDrag(DragEventData eventData) { this.Gestures.Add("drag " + eventData.WorldDelta.x); return true; }

		public bool OnEndDrag(EndDragEventData eventData) { this.Gestures.Add("end drag"); return true; }

		public bool OnSwipe(SwipeEventData eventData) { this.Gestures.Add("swipe " + eventData.Direction); return true; }
	}

	public class GestureRecognizerTests {
		/// <summary>The pointer is pressed at from, moves to to while pressed, and is released there; a frame each.</summary>
		internal static void Touch(Vector2 from, Vector2 to) {
			try {
				Input.mousePosition = from;
				Input.mouseButtons[0] = true;
				Engine.RunFrame();
				Input.mousePosition = to;
				Engine.RunFrame();
			} finally {
				// The button is released in finally so that a failing frame does not leave it held
				// for later tests. The third frame then delivers the release.
				Input.mouseButtons[0] = false;
			}
			Engine.RunFrame();
		}

		[Fact]
		public void TriggerUpToTwoMillimetersDragFromTwoSwipeFromTen() {
			Engine.Reset();
			Screen.dpi = 25.4f;
			try {
				var input = new GameObject("Input").AddComponent<ApplicationInputModule>();
				var events = new GameObject("EventSystem").AddComponent<EventSystem>();
				input.Raycaster = events.RaycastAll;
				var target = new GameObject("Target").AddComponent<GestureRecorder>();
				events.SetScreenRect(target.gameObject, new Rect(0, 0, 100, 100));
				Engine.RunFrame();

				// A one-pixel diagonal move is about 1.4 mm, under the two-millimeter drag
				// threshold, so only a tap arrives.
				Touch(new Vector2(50, 50), new Vector2(51, 51));
				Assert.Equal(new[] { "trigger Tap" }, target.Gestures);

				target.Gestures.Clear();
				Touch(new Vector2(50, 50), new Vector2(47, 50));
				Assert.Equal(new[] { "begin drag", "drag -3", "end drag" }, target.Gestures);

				target.Gestures.Clear();
				Touch(new Vector2(50, 50), new Vector2(50, 61));
				// An 11 mm upward move passes the ten-millimeter swipe threshold, and the swipe is
				// reported between the drag and its end. The drag's x delta is 0 because the move
				// is vertical.
				Assert.Equal(new[] { "begin drag", "drag 0", "swipe Up", "end drag" }, target.Gestures);
			} finally {
				Screen.dpi = 96f;
				Engine.Reset();
			}
		}
	}
}
