/*
 * Connects a ClickSource's Click event to this component's own Callback. While enabled, the base
 * class registers OnEvent on the event returned by GetEvent. OnEvent then relays the click data
 * unchanged.
 */
namespace Slash.Unity.GestureInput.Handlers
{
    using System;

    using Slash.Unity.GestureInput.Sources;

    using UnityEngine.Events;
    using ClickEventData = Slash.Unity.GestureInput.Sources.ClickSource.ClickEventData;

    public class ClickHandler : InputEventHandler<ClickSource, ClickEventData>
    {
        #region Fields
        public CallbackHandler Callback = new CallbackHandler();

        #endregion

        #region Methods

        protected override UnityEvent<ClickEventData> GetEvent(ClickSource target)
        {
            return target.Click;
        }

        protected override void OnEvent(ClickEventData eventData)
        {
            this.Callback.Invoke(eventData);
        }
        /// <summary>
        /// Serializable concrete subclass so the callback list can be edited in the inspector.
        /// </summary>
        [Serializable]
        public class CallbackHandler : UnityEvent<ClickEventData>
        {
        }

        #endregion
    }
}
