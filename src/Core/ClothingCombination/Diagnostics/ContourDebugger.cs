/*
 * Editor diagnostics that draw a bound ClothingContour while the object is selected. Init and
 * Deinit add and remove the Contour binding. OnDrawGizmosSelected draws the contour through
 * ClothingContourGizmos, a white sphere at the contour center and, if ShowContourBounds is set, a
 * magenta wire box around the bounds. Contour coordinates are puppet offsets converted by
 * ClothingContourUtils into world offsets and placed on the XY plane.
 */
using Slash.Math.Geometry.Rectangles;
using Slash.Unity.Common.Math;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Diagnostics
{
    public class ContourDebugger : DataBindingOperator
    {
        /// <summary>
        ///   Radius of center position sphere.
        /// </summary>
        [Tooltip("Radius of center position sphere (in world units)")]
        public float CenterRadius = 0.01f;

        public DataBinding Contour;

        public bool ShowContourBounds = true;

        public Transform VisualizationTransform;

        public override void Deinit()
        {
            base.Deinit();

            this.RemoveBinding(this.Contour);
        }

        public ClothingContour GetContour()
        {
            // An unset binding yields null, which makes OnDrawGizmosSelected draw nothing.
            return this.Contour == null ? null : this.Contour.GetValue<ClothingContour>();
        }

        public override void Init()
        {
            base.Init();

            this.AddBinding(this.Contour);
        }

        private void DrawGizmos(RectangleI bounds)
        {
            Gizmos.color = Color.magenta;

            // The bounds box is placed relative to this object's transform, even when
            // VisualizationTransform is set.
            var center = ClothingContourUtils.ConvertPuppetOffsetToWorldOffset(bounds.Center.ToVector2F());
            var size = ClothingContourUtils.ConvertPuppetOffsetToWorldOffset(bounds.Size.ToVector2F());
            Gizmos.DrawWireCube(
                this.transform.TransformPoint(center.ToVector3XY()),
                this.transform.TransformVector(size.ToVector3XY()));
        }

        private void OnDrawGizmosSelected()
        {
            var contour = this.GetContour();
            if (contour == null)
            {
                return;
            }

            ClothingContourGizmos.DrawGizmos(contour, this.VisualizationTransform);

            Gizmos.color = Color.white;
            var center = ClothingContourUtils.ConvertPuppetOffsetToWorldOffset(contour.Center).ToVector3XY();
            // Without a VisualizationTransform the center is drawn at the converted offset as an
            // untransformed world position.
            if (this.VisualizationTransform != null)
            {
                center = this.VisualizationTransform.TransformPoint(center);
            }

            Gizmos.DrawSphere(center, this.CenterRadius);

            if (this.ShowContourBounds)
            {
                this.DrawGizmos(contour.Bounds);
            }
        }
    }
}
