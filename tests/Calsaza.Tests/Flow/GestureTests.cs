/*
 * Feeds synthetic touches and mouse scrolling through the application's input module and checks
 * which gesture sources receive them. Place creates a component on a new object and gives it a
 * screen rectangle through the scene's EventSystem, and that rectangle is what the touches hit.
 * One test covers taps, drags, swipes and scroll-driven pinches, and a full-screen blocker that
 * stops them. The other sets environment variables for a mobile web platform and checks that a
 * tapped order-form field receives the screen keyboard's text.
 */
using System;
using System.Linq;
using Belterex.Catalog.Calsaza.Input;
using Belterex.Catalog.Calsaza.ScreenKeyboard.Views;
using Belterex.Catalog.Calsaza.ShoppingCart.Views;
using Belterex.Catalog.Tests.Core;
using Slash.Unity.GestureInput.Gestures.Implementations;
using Slash.Unity.GestureInput.Gestures.Pinch;
using Slash.Unity.GestureInput.Gestures.Utils;
using Slash.Unity.GestureInput.Handlers;
using Slash.Unity.GestureInput.Sources;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

namespace Belterex.Catalog.Tests.Flow {
	public class GestureTests {
		/// <summary>
		/// This point is the centre of the 100 by 100 rectangle at the origin where the trigger
		/// source is placed.
		/// </summary>
		private static readonly Vector2 Button = new Vector2(50, 50);

		private static T Place<T>(string name, Rect screenRect) where T : Component {
			var component = new GameObject(name).AddComponent<T>();
			Object.FindObjectOfType<EventSystem>().SetScreenRect(component.gameObject, screenRect);
			return component;
		}

		[Fact]
		public void GesturesReachTheSourcesUnderThePointer() {
			using (var run = new ProgramRun()) {
				run.RunFrames(2);
				var source = Place<TriggerSource>("Button", new Rect(0, 0, 100, 100));
				// The object is inactive while the handler's Target is set, so the handler is
				// enabled only once it has a target.
				source.gameObject.SetActive(false);
				var handler = source.gameObject.AddComponent<TriggerHandler>();
				handler.Target = source;
				source.gameObject.SetActive(true);
				var drags = source.gameObject.AddComponent<GestureRecorder>();
				int triggers = 0;
				handler.Callback.AddListener(() => triggers++);
				var swipe = Place<SwipeSource>("Swipe", new Rect(200, 0, 200, 100));
				swipe.DirectionMask = SwipeDirection.Left;
				SwipeEventData swiped = null;
				swipe.Swipe.AddListener(data => swiped = data);
				var pinch = Place<PinchSource>("Pinch", new Rect(0, 200, 100, 100));
				PinchEventData pinched = null;
				pinch.Pinch.AddListener(data => pinched = data);
				Object.FindObjectOfType<ApplicationInputModule>().PinchGestureRecognizer.MouseScrollToDistanceFactor = 2.5f;

				// A touch that starts and ends on the same point is a tap and fires the trigger
				// once. The following touch moves 30 pixels, so it is recorded as a drag and
				// leaves the trigger count at 1.
				GestureRecognizerTests.Touch(Button, Button);
				Assert.Equal(1, triggers);

				GestureRecognizerTests.Touch(Button, Button + new Vector2(30, 0));
				Assert.Equal(1, triggers);
				Assert.Equal(new[] { "begin drag", "drag 30", "end drag" }, drags.Gestures);

				// This swipe runs 140 pixels to the left inside the swipe rectangle, which spans x
				// 200 to 400, matching the Left-only direction mask.
				GestureRecognizerTests.Touch(new Vector2(350, 50), new Vector2(210, 50));
				Assert.Equal(SwipeDirection.Left, swiped.Direction);

				// The pointer is over the pinch rectangle. A scroll of 2 times the factor of 2.5
				// gives a DeltaMove of 5. The finally block resets the scroll so later frames are
				// not read as further pinches.
				Input.mousePosition = new Vector2(50, 250);
				Input.mouseScrollDelta = new Vector2(0, 2);
				try {
					run.RunFrames(1);
				} finally {
					Input.mouseScrollDelta = Vector2.zero;
				}
				Assert.Equal(5f, pinched.DeltaMove);

				// The overlay covers the 1920 by 1080 screen, so the same tap that triggered
				// before now leaves the count at 1.
				Place<BlockAllGestures>("Overlay", new Rect(0, 0, 1920, 1080));
				GestureRecognizerTests.Touch(Button, Button);
				Assert.Equal(1, triggers);
			}
		}

		[Fact]
		public void MobileWebCartTypesIntoTheTappedField() {
			// The variables are set before ProgramRun is created and cleared in the finally block,
			// so no other test runs with the mobile web settings.
			Environment.SetEnvironmentVariable("CALSAZA_PLATFORM", "WebGLPlayer");
			Environment.SetEnvironmentVariable("CALSAZA_MOBILE", "1");
			try {
				using (var run = new ProgramRun()) {
					DesignerTests.OpenDesigner(run);
					Object.FindObjectOfType<ShoppingCartButtonView>().Context.DoOpenShoppingCart();
					run.RunFrames(2);
					ScreenKeyboardContext keyboard = Object.FindObjectOfType<ShoppingCartView>().Context.ScreenKeyboard;
					// The cart's scene lists its order form's fields on the keyboard view and binds the view to the cart's keyboard.
					var view = Object.FindObjectOfType<ScreenKeyboardView>();
					var name = Place<TMP_InputField>("Name", new Rect(0, 0, 400, 50));
					view.InputFields = new[] { name, Place<TMP_InputField>("Mail", new Rect(0, 60, 400, 50)) };
					view.Context = keyboard;

					// The tap lands inside the Name field's rectangle, which opens the keyboard
					// and sends its text to that field.
					GestureRecognizerTests.Touch(new Vector2(100, 25), new Vector2(100, 25));
					Assert.True(keyboard.IsVisible);
					keyboard.Text = "Anna";
					Assert.Equal("Anna", name.text);
					keyboard.DoClose();
					Assert.False(keyboard.IsVisible);
					Assert.Empty(run.Errors);
				}
			} finally {
				Environment.SetEnvironmentVariable("CALSAZA_PLATFORM", null);
				Environment.SetEnvironmentVariable("CALSAZA_MOBILE", null);
			}
		}
	}
}
