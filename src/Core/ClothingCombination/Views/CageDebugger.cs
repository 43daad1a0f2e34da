/*
 * A Unity component that follows a Cage through data binding and draws it as gizmos while its
 * object is selected. Cycles are drawn in colors taken from GizmoColors in turn, and holes in
 * GizmoColorHole. Vertices are scaled by 1 / PixelsPerUnit and placed relative to this object's
 * transform.
 */
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.Clothings.Views;
using Belterex.Catalog.Core.Looks.Data;

namespace Belterex.Catalog.Core.ClothingCombination.Views
{
    /// <summary>
    ///   Draws gizmos for the cycles and holes of a cage.
    /// </summary>
    public class CageDebugger : DataBindingOperator
    {
        #region Public Properties

        /// <summary>
        /// Cage to visualize.
        /// </summary>
        public DataBinding Cage;

        /// <summary>
        /// Gizmo color used for holes
        /// </summary>
        public Color GizmoColorHole = Color.red;

        /// <summary>
        /// Gizmo colors that will be used per cage cycle
        /// </summary>
        public Color[] GizmoColors = { Color.blue, Color.cyan, Color.green };

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Removes the binding that Init added.
        /// </summary>
        public override void Deinit()
        {
            base.Deinit();

            this.RemoveBinding(this.Cage);
        }

        public override void Init()
        {
            base.Init();

            this.AddBinding(this.Cage);
        }

        #endregion

        #region Methods

        private void OnDrawGizmosSelected()
        {
            // Nothing is drawn when no binding is assigned or when the bound value is null.
            if (this.Cage == null)
            {
                return;
            }

            var cage = this.Cage.GetValue<Cage>();
            if (cage == null)
            {
                return;
            }

            for (int i = 0; i < cage.Cycles.Count; i++)
            {
                Cage.Cycle cycle = cage.Cycles[i];
                // The index wraps around the color array: with three colors, cycle 3 reuses color
                // 0. An empty array falls back to blue and avoids a modulo by zero.
                Gizmos.color = GizmoColors.Length <= 0 ? Color.blue : GizmoColors[i % GizmoColors.Length];
                cycle.Vertices.DrawGizmos(1f / ClothingContourUtils.PixelsPerUnit, this.transform, true);
            }

            // A single color is used for all holes.
            Gizmos.color = GizmoColorHole;
            foreach (Cage.Cycle hole in cage.Holes)
            {
                hole.Vertices.DrawGizmos(1f / ClothingContourUtils.PixelsPerUnit, this.transform, true);
            }
        }

        #endregion
    }
}
