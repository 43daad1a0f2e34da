namespace Slash.Unity.GestureInput.Handlers
{
    using UnityEngine;

    /// <summary>
    /// Base class for all input event handlers. Basically, they just access an event at the target object and add all
    /// their children's callbacks to it.
    /// </summary>
    public abstract class InputEventHandlerBase<TSource> : MonoBehaviour
    {
        #region Fields

        public TSource Target;

        #endregion

        #region Methods

        protected abstract void RegisterListeners(TSource target);

        protected abstract void RemoveListeners(TSource target);

        /// <summary>
        /// Listeners are added in OnEnable and removed in OnDisable, so a disabled handler gets no
        /// events. Changing Target while enabled leaves the old target's listeners attached.
        /// </summary>
        protected virtual void OnDisable()
        {
            if (this.Target == null)
            {
                return;
            }

            this.RemoveListeners(this.Target);
        }

        protected virtual void OnEnable()
        {
            if (this.Target == null)
            {
                return;
            }

            this.RegisterListeners(this.Target);
        }

        protected virtual void OnEvent()
        {
        }

        /// <summary>
        /// The editor calls this on add or reset. An empty Target is filled from a source on the
        /// same GameObject.
        /// </summary>
        protected virtual void Reset()
        {
            if (this.Target == null)
            {
                this.Target = this.GetComponent<TSource>();
            }
        }

        #endregion
    }
}
