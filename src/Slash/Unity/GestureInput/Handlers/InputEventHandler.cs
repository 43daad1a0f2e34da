/*
 * Subscribes a handler to one or more events on a source component and unsubscribes it again.
 * InputEventHandlerBase calls RegisterListeners on enable and RemoveListeners on disable. One
 * variant handles parameterless UnityEvents; the other handles UnityEvent<TEventData>. Both reach
 * their events through GetEvents, which by default yields the single event from GetEvent.
 * Subclasses can override GetEvents to listen to several events. Because removal queries GetEvents
 * again, it must return the same event instances used at registration.
 */
namespace Slash.Unity.GestureInput.Handlers
{
    using System.Collections.Generic;

    using UnityEngine;
    using UnityEngine.Events;

    public abstract class InputEventHandler<TSource> : InputEventHandlerBase<TSource> where TSource : MonoBehaviour
    {
        #region Methods

        /// <summary>
        /// Returns the event that should be listened to.
        /// </summary>
        /// <returns>The source's event.</returns>
        protected abstract UnityEvent GetEvent(TSource target);

        /// <summary>
        /// Returns the events which should be used to create this handler.
        /// </summary>
        protected virtual IEnumerable<UnityEvent> GetEvents(TSource target)
        {
            // As an iterator, GetEvent runs afresh each time the sequence is enumerated, once for
            // registration and once for removal.
            yield return this.GetEvent(target);
        }

        protected override void RegisterListeners(TSource target)
        {
            IEnumerable<UnityEvent> events = this.GetEvents(target);
            foreach (UnityEvent ue in events)
            {
                // Subscribes the base class's parameterless OnEvent, which subclasses such as
                // TriggerHandler override.
                ue.AddListener(this.OnEvent);
            }
        }

        protected override void RemoveListeners(TSource target)
        {
            IEnumerable<UnityEvent> events = this.GetEvents(target);
            foreach (UnityEvent ue in events)
            {
                ue.RemoveListener(this.OnEvent);
            }
        }

        #endregion
    }
    public abstract class InputEventHandler<TSource, TEventData> : InputEventHandlerBase<TSource>
        where TSource : MonoBehaviour
    {
        #region Methods

        /// <summary>
        /// Returns the event that should be listened to.
        /// </summary>
        /// <returns>The source's event.</returns>
        protected virtual UnityEvent<TEventData> GetEvent(TSource target)
        {
            // The default GetEvents yields this value, so subclasses relying on it override
            // GetEvent, as ClickHandler does.
            return null;
        }

        protected virtual IEnumerable<UnityEvent<TEventData>> GetEvents(TSource target)
        {
            yield return this.GetEvent(target);
        }

        protected override void RegisterListeners(TSource target)
        {
            IEnumerable<UnityEvent<TEventData>> events = this.GetEvents(target);
            foreach (UnityEvent<TEventData> ue in events)
            {
                // Binds to the abstract typed OnEvent below, not the parameterless one from the
                // base class.
                ue.AddListener(this.OnEvent);
            }
        }

        protected override void RemoveListeners(TSource target)
        {
            IEnumerable<UnityEvent<TEventData>> events = this.GetEvents(target);
            foreach (UnityEvent<TEventData> ue in events)
            {
                ue.RemoveListener(this.OnEvent);
            }
        }

        protected abstract void OnEvent(TEventData eventData);

        #endregion
    }
}
