using Slash.Unity.DataBind.UI.Unity.Commands;
using Slash.Unity.Common.Input.Handlers;
using UnityEngine;
using UnityEngine.Events;

namespace LanroTra.Mirror.DataBind.Foundation.Commands
{
    public class HoverEnterCommand : UnityEventCommand<HoverHandler, GameObject>
    {
        /// <summary>
        /// By default arguments are no longer sent (e.g. use UnityEvent() and no longer UnityEvent&lt;GameObject&gt;()).
        /// Turn this on to make the GameObject of the context carrying the command send as a variable to the event.
        /// </summary>
        public bool SendGameObject;

        protected override UnityEvent<GameObject> GetEvent(HoverHandler target)
        {
            return target.EnterEvent;
        }

        /// <summary>
        /// Without SendGameObject the parameterless event is raised and the hovered object is
        /// dropped.
        /// </summary>
        protected override void OnEvent(GameObject arg0)
        {
            if (this.SendGameObject)
            {
                base.OnEvent(arg0);
            }
            else
            {
                this.OnEvent();
            }
        }
    }
}
