/*
 * Filters trigger events by button and movement distance, then fires its parameterless Trigger
 * event. Its return value tells the caller whether the event was consumed. Rejections return false
 * without firing. With ShareEvent set, an accepted trigger fires and still returns false.
 */
namespace Slash.Unity.GestureInput.Sources
{
    using System;
    using System.Collections.Generic;

    using Slash.Unity.GestureInput.Gestures.Trigger;

    using UnityEngine;

    public class TriggerSource : MonoBehaviour, ITriggerHandler
    {
        #region Public Fields

        [Tooltip("Indicates that a valid trigger event is not consumed, but passed onwards")]
        public bool ShareEvent;

        [Tooltip("Buttons which will fire the trigger")]
        public List<string> ValidButtons;

        [Tooltip("Threshold the pointer is allowed to move without canceling the trigger (in mm). " +
                 "This can be used to make some trigger sources more sensitive than the others")]
        public float MoveThreshold = float.MaxValue;

        #endregion

        #region Public Methods and Operators

        public bool OnTrigger(Gestures.Implementations.TriggerEventData eventData)
        {
            // An empty list accepts every button; otherwise the event's Button must appear in it.
            if (this.ValidButtons.Count > 0 && !this.ValidButtons.Contains(eventData.Button))
            {
                // Wrong button
                return false;
            }

            // The default float.MaxValue never rejects. Example: with a threshold of 5 mm, a
            // pointer that moved 6 mm returns false.
            if (eventData.MoveDistance > this.MoveThreshold)
            {
                return false;
            }

            this.Trigger.Invoke();
            // The event fires either way; ShareEvent only decides whether it is reported as
            // consumed.
            return !this.ShareEvent;
        }

        #endregion
        /// <summary>
        /// Initialized here so Invoke has an instance even before any listener is assigned in the
        /// inspector.
        /// </summary>
        public TriggerEvent Trigger = new TriggerEvent();
        #region Methods

        [Serializable]
        public class TriggerEvent : UnityEngine.Events.UnityEvent
        {
        }

        #endregion
    }
}
