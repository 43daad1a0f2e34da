/*
 * Relays a TriggerSource's parameterless Trigger event to this component's Callback. The inherited
 * code subscribes OnEvent to the event returned by GetEvent whenever the component is enabled.
 */
namespace Slash.Unity.GestureInput.Handlers
{
    using System;

    using Slash.Unity.GestureInput.Sources;

    using UnityEngine.Events;

    public class TriggerHandler : InputEventHandler<TriggerSource>
    {
        #region Fields
        public CallbackHandler Callback = new CallbackHandler();

        #endregion

        #region Methods

        protected override UnityEvent GetEvent(TriggerSource target)
        {
            return target.Trigger;
        }

        /// <summary>
        /// Overrides the base's parameterless OnEvent, which is what
        /// InputEventHandler&lt;TSource&gt; registers on Trigger.
        /// </summary>
        protected override void OnEvent()
        {
            this.Callback.Invoke();
        }

        /// <summary>
        /// Serializable subclass so the callback can be edited in the inspector.
        /// </summary>
        [Serializable]
        public class CallbackHandler : UnityEngine.Events.UnityEvent
        {
        }

        #endregion
    }
}
