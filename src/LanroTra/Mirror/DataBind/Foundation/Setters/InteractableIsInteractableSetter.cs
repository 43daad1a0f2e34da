/*
 * Data-bind setter that writes the bound bool into the target Interactable's IsInteractable
 * whenever the bound value updates.
 */
using Slash.Unity.Common.UI;
using Slash.Unity.DataBind.Foundation.Setters;

namespace LanroTra.Mirror.DataBind.Foundation.Setters
{
    public class InteractableIsInteractableSetter : ComponentSingleSetter<Interactable, bool>
    {
        protected override void UpdateTargetValue(Interactable target, bool value)
        {
            target.IsInteractable = value;
        }
    }
}
