/*
 * Attach it to an object to claim trigger, drag, swipe, pinch and focus events while doing nothing
 * with their data. Returning true matches how the sources here signal a handled event, for example
 * PinchSource.OnPinch. Here the answer carries no side effects.
 */
using Slash.Unity.Common.Input.Handlers;

namespace Slash.Unity.GestureInput.Gestures.Utils
{
    using Slash.Unity.GestureInput.Gestures.Drag;
    using Slash.Unity.GestureInput.Gestures.Implementations;
    using Slash.Unity.GestureInput.Gestures.Pinch;
    using Slash.Unity.GestureInput.Gestures.Trigger;
    using Slash.Unity.GestureInput.Sources;

    using UnityEngine;

    /// <summary>
    /// Every bool handler here returns true, so drag, focus, pinch, swipe and trigger events reaching this
    /// object are reported as consumed without any action.
    /// </summary>
    public class BlockAllGestures : MonoBehaviour, ITriggerHandler, IDragHandler, ISwipeHandler, IPinchHandler, IFocusHandler
    {
        #region Public Methods and Operators

        /// <summary>
        /// All three drag phases are claimed, so begin, move and end are answered alike.
        /// </summary>
        public bool OnBeginDrag(BeginDragEventData eventData)
        {
            return true;
        }

        public bool OnDrag(DragEventData eventData)
        {
            return true;
        }

        public bool OnEndDrag(EndDragEventData eventData)
        {
            return true;
        }

        /// <summary>
        /// Focus gained and lost are both claimed, so neither transition is left for other
        /// handlers.
        /// </summary>
        public bool OnFocusGained(FocusGainedEventData eventData)
        {
            return true;
        }

        public bool OnFocusLost(FocusLostEventData eventData)
        {
            return true;
        }

        public bool OnPinch(PinchEventData eventData)
        {
            return true;
        }

        public bool OnSwipe(SwipeEventData eventData)
        {
            return true;
        }

        public bool OnTrigger(TriggerEventData eventData)
        {
            return true;
        }

        #endregion
    }
}
