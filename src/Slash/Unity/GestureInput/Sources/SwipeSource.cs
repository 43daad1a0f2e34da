/*
 * Accepts swipes whose direction passes DirectionMask and forwards them to its Swipe event.
 * Filtered swipes return false and invoke nothing. By default all four directions are accepted.
 */
namespace Slash.Unity.GestureInput.Sources
{
    using System;

    using Slash.Unity.GestureInput.Gestures.Implementations;
    using Slash.Unity.GestureInput.Handlers;
    using Slash.Unity.GestureInput.Utils;

    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class SwipeSource : MonoBehaviour, ISwipeHandler
    {
        #region Fields

        public SwipeEvent Swipe;

        /// <summary>
        /// Directions that are accepted.
        /// </summary>
        [EnumFlags]
        public SwipeDirection DirectionMask =
            SwipeDirection.Up | SwipeDirection.Down | SwipeDirection.Left | SwipeDirection.Right;

        #endregion

        #region Public Methods and Operators

        public bool OnSwipe(SwipeEventData eventData)
        {
            // Example: with the mask set to Left|Right, an Up swipe returns here as unhandled.
            if (!EnumExtensions.IsOptionSet(this.DirectionMask, eventData.Direction))
            {
                return false;
            }

            this.Swipe.Invoke(eventData);
            return true;
        }

        #endregion

        [Serializable]
        public class SwipeEvent : UnityEvent<SwipeEventData>
        {
        }
    }
}
