/*
 * Binding setter that pushes the bound int into StencilId, which rebuilds the material only when
 * the value changes.
 */
using Slash.Unity.DataBind.Foundation.Setters;

namespace Belterex.Catalog.Core.Clothings.Views
{
    public class SetStencilMaterialModifierStencilIdSetter : ComponentSingleSetter<SetStencilMaterialModifier, int>
    {
        protected override void UpdateTargetValue(SetStencilMaterialModifier target, int value)
        {
            target.StencilId = value;
        }
    }
}
