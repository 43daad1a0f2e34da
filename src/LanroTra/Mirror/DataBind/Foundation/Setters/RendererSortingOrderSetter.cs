/*
 * Data-bind setter that copies the bound int into the target Renderer's sortingOrder, its draw
 * order within its sorting layer.
 */
using Slash.Unity.DataBind.Foundation.Setters;
using UnityEngine;

namespace LanroTra.Mirror.DataBind.Foundation.Setters
{
    /// <summary>
    /// Setter for <see cref="Renderer.sortingOrder"/>
    /// </summary>
    public class RendererSortingOrderSetter : ComponentSingleSetter<Renderer, int>
    {
        protected override void UpdateTargetValue(Renderer target, int value)
        {
            target.sortingOrder = value;
        }
    }
}
