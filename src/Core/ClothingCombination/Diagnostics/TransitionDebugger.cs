#define UNITY

using Slash.Unity.Common.Math;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Belterex.Catalog.Core.ClothingCombination.Data;
using Belterex.Catalog.Core.ClothingCombination.Utils;

#if UNITY

namespace Belterex.Catalog.Core.ClothingCombination.Diagnostics
{
    public class TransitionDebugger : DataBindingOperator
    {
        /// <summary>
        ///   Transition clothing contour puppets.
        /// </summary>
        public DataBinding Transition;

        /// <summary>
        ///   Left transition point color.
        /// </summary>
        public Color TransitionPointLeftColor = Color.red;

        /// <summary>
        ///   Radius of transition spheres.
        /// </summary>
        public float TransitionPointRadius = 0.01f;

        /// <summary>
        ///   Right transition point color.
        /// </summary>
        public Color TransitionPointRightColor = Color.blue;

        #region Methods

        public override void Deinit()
        {
            base.Deinit();

            this.RemoveBinding(this.Transition);
        }

        public override void Init()
        {
            base.Init();

            this.AddBinding(this.Transition);
        }

        protected void OnDrawGizmosSelected()
        {
            var transition = this.Transition.GetValue<ClothingTransition>();
            if (transition == null)
            {
                return;
            }

            Gizmos.color = this.TransitionPointLeftColor;
            Gizmos.DrawSphere(
                this.transform.TransformPoint(ClothingContourUtils.ConvertPuppetOffsetToWorldOffset(transition.TransitionPointLeft.ToVector2F()).ToVector3XY()),
                this.TransitionPointRadius);

            Gizmos.color = this.TransitionPointRightColor;
            Gizmos.DrawSphere(
                this.transform.TransformPoint(ClothingContourUtils.ConvertPuppetOffsetToWorldOffset(transition.TransitionPointRight.ToVector2F()).ToVector3XY()),
                this.TransitionPointRadius);
        }

        #endregion
    }
}

#endif
