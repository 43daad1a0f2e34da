/*
 * Marks a stretch context's points as spheres of the given radius, treating each point as local XY
 * with z 0 on the given transform. The combination center is yellow, the left and right
 * combination points green and blue when present, and the original point cyan. Nothing is drawn
 * without a stretch or its combination result.
 */
using Belterex.Catalog.Core.ClothingStretch.Contexts;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Slash.Unity.Common.Math;
using UnityEngine;

namespace Belterex.Catalog.Core.ClothingStretch.Utils
{
    public static class StretchGizmos
    {
        public static void DrawGizmos(ClothingStretchContext stretch, Transform transform, float stretchPointRadius)
        {
            if (stretch == null)
            {
                return;
            }

            var combinationResult = stretch.CombinationResult;
            if (combinationResult == null)
            {
                return;
            }
            
            // Draw combination center:
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.TransformPoint(combinationResult.CombinationPointCenter.ToVector3XY(0f)), stretchPointRadius);
            
            // Left
            if (combinationResult.CombinationLeft != null)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawSphere(transform.TransformPoint(combinationResult.CombinationLeft.CombinationPoint.ToVector3XY(0f)), stretchPointRadius);
            }

            // Right
            if (combinationResult.CombinationRight != null)
            {
                Gizmos.color = Color.blue;
                Gizmos.DrawSphere(transform.TransformPoint(combinationResult.CombinationRight.CombinationPoint.ToVector3XY(0f)), stretchPointRadius);
            }

            // Original point
            Gizmos.color = Color.cyan;
            Gizmos.DrawSphere(transform.TransformPoint(stretch.OriginalPoint.ToVector3XY(0f)), stretchPointRadius);
        }

        public static void DrawGizmos(Logic.ClothingStretch clothingStretch, Transform transform, float stretchPointRadius)
        {
        }
    }
}
