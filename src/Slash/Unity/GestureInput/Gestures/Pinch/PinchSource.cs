/*
 * Forwards each pinch it receives to its inspector-assigned Pinch event and always reports the
 * pinch as consumed by returning true.
 */
namespace Slash.Unity.GestureInput.Gestures.Pinch
{
    using System;

    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class PinchSource : MonoBehaviour, IPinchHandler
    {
        #region Public Fields

        public PinchEvent Pinch;

        #endregion

        #region Public Methods and Operators

        public bool OnPinch(PinchEventData eventData)
        {
            this.Pinch.Invoke(eventData);
            return true;
        }
        #endregion

        /// <summary>
        /// Concrete serializable subclass so Unity can serialize and show the generic event in the
        /// inspector.
        /// </summary>
        [Serializable]
        public class PinchEvent : UnityEvent<PinchEventData>
        {
        }
    }
}
