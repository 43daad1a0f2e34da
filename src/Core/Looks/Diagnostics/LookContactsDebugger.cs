/*
 * Scene-view helper that draws gizmos for look contacts. Each contact's bottom point is drawn as a
 * blue sphere and its top point as a red one. Points are placed by converting puppet offsets to
 * world offsets and then mapping them through this object's transform, and each constraint adds a
 * horizontal line.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Belterex.Catalog.Core.ClothingCombination.Logic;
using Belterex.Catalog.Core.Looks.Views;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Slash.Math.Algebra.Vectors;
using Slash.Unity.Common.Math;
using UnityEngine;

namespace Belterex.Catalog.Core.Looks.Diagnostics
{
    public class LookContactsDebugger : MonoBehaviour
    {
        #region Fields

        public float ContourPointRadius = 0.01f;

        public LookView LookView;

        #endregion

        #region Methods

        protected void OnDrawGizmosSelected()
        {
        }

        /// <summary>
        /// A null constraint draws nothing. Otherwise the line runs from the point along the x axis
        /// by the constraint delta converted to world distance, so a positive delta points toward
        /// negative x.
        /// </summary>
        private void DrawConstraint(Vector3 contourPoint, StretchConstraint constraint)
        {
            if (constraint == null)
            {
                return;
            }

            Vector3 endPoint = contourPoint - new Vector3(ClothingContourUtils.ConvertPuppetToWorldDistance(constraint.Delta), 0f);
            Gizmos.DrawLine(contourPoint, endPoint);
        }

        private void DrawGizmos(IEnumerable<LookContact> lookContacts)
        {
            foreach (LookContact lookContact in lookContacts)
            {
                DrawGizmos(lookContact);
            }
        }

        private void DrawGizmos(LookContact lookContact)
        {
            Gizmos.color = Color.blue;
            Vector3 bottomLocal = ClothingContourUtils.ConvertPuppetOffsetToWorldOffset(lookContact.BottomContourPoint).ToVector3XY(0f);
            Vector3 bottomWorld = this.transform.TransformPoint(bottomLocal);
            Gizmos.DrawSphere(bottomWorld, this.ContourPointRadius);
            this.DrawConstraint(bottomWorld, lookContact.BottomConstraint);

            Gizmos.color = Color.red;
            // The top point goes through ToVector2F before conversion, unlike the bottom point,
            // which is passed to the converter as it is.
            Vector3 topLocal = ClothingContourUtils.ConvertPuppetOffsetToWorldOffset(lookContact.TopContourPoint.ToVector2F()).ToVector3XY(0f);
            Vector3 topWorld = this.transform.TransformPoint(topLocal);
            Gizmos.DrawSphere(topWorld, this.ContourPointRadius);
            this.DrawConstraint(topWorld, lookContact.TopConstraint);
        }

        #endregion
    }
}
