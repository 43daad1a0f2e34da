/*
 * Turns two-finger touch movement, or the mouse scroll wheel when there are not exactly two
 * touches, into pinch events. Process reads Unity's Input on each call and builds a PinchEventData
 * whose DeltaMove is the change in spacing. It passes the event to OnGestureDetected together with
 * a screen position. GetInputSources lets IPinchHandler targets receive those events through
 * OnPinch.
 */
namespace Slash.Unity.GestureInput.Gestures.Pinch
{
    using System;
    using System.Collections.Generic;

    using Slash.Unity.GestureInput.Modules;

    using UnityEngine;

    [Serializable]
    public class PinchGestureRecognizer : GestureRecognizer<PinchEventData>
    {
        #region Public Fields

        /// <summary>
        /// Scales the wheel's vertical scroll delta into DeltaMove; the scroll path applies no
        /// millimetre conversion, so this factor alone sets its scale.
        /// </summary>
        public float MouseScrollToDistanceFactor = 1f;

        #endregion

        #region Public Methods and Operators

        public override IEnumerable<RegisteredInputSource> GetInputSources()
        {
            yield return new RegisteredInputSource<IPinchHandler, PinchEventData>(
                (source, data) => source.OnPinch(data));
        }

        public override void Process()
        {
            if (Input.touches.Length == 2)
            {
                Touch touch1 = Input.touches[0];
                Touch touch2 = Input.touches[1];
                if (touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
                {
                    // Handle touch gestures
                    float currentDistance = Vector2.Distance(touch1.position, touch2.position);
                    // Rebuilds last frame's positions by subtracting each touch's deltaPosition.
                    // Example: fingers now 100 px apart that each moved 10 px outward were 80 px
                    // apart, so delta is 20; it is positive when spreading and negative when
                    // pinching.
                    float previousDistance = Vector2.Distance(touch1.position - touch1.deltaPosition, touch2.position - touch2.deltaPosition);
                    // Pixels become millimetres via 25.4 mm per inch divided by dots per inch: 20
                    // px at 254 dpi gives 2 mm.
                    float delta = currentDistance - previousDistance;

                    // Convert to mm
                    delta = delta * 25.4f / Screen.dpi;

                    var pinchEvent = new PinchEventData();
                    pinchEvent.DeltaMove = delta;
                    // The event is reported at the midpoint between the two fingers.
                    this.OnGestureDetected(pinchEvent, (touch1.position + touch2.position) * 0.5f);
                }
            }
            else
            {
                Vector2 scrollDelta = Input.mouseScrollDelta;
                // Also reached with one, three or more touches; scroll magnitudes of 0.001 or less
                // produce no event.
                if (Math.Abs(scrollDelta.y) > 0.001f)
                {
                    var pinchEvent = new PinchEventData();
                    pinchEvent.DeltaMove = Input.mouseScrollDelta.y * this.MouseScrollToDistanceFactor;
                    this.OnGestureDetected(pinchEvent, Input.mousePosition);
                }
            }
        }

        #endregion
    }
}
