/*
 * Holds per-side data for combining a bottom and a top clothing: a stretch context for each part
 * and a combination point on the left and on the right. ClothingCombinationGizmos adds DrawGizmos
 * extension methods that draw spheres at the combination or transition points of these and related
 * types. Each point is a Vector2I converted to world space through the given transform. The
 * CombinationResult overload draws its center point and then hands each non-null side to the
 * CombinationSide overload with the same color and radius.
 */
namespace Belterex.Catalog.Core.ClothingCombination.Views
{
    using Slash;
    using Slash.Math.Algebra.Vectors;
    using Belterex.Catalog.Core.ClothingStretch.Contexts;
    using UnityEngine;
    using Slash.Unity.Common.Math;
    using Belterex.Catalog.Data.Contours;
    using Belterex.Catalog.Core.ClothingCombination.Data;

    /// <summary>
    /// Plain data holder with no behavior.
    /// </summary>
    public class ClothingCombination
    {
        #region Public Fields

        /// <summary>
        /// Stretch context for bottom part (if any part exists).
        /// </summary>
        public ClothingStretchContext BottomStretchLeft;
        /// <summary>
        /// Right-side counterpart of BottomStretchLeft.
        /// </summary>
        public ClothingStretchContext BottomStretchRight;

        /// <summary>
        /// Point where the bottom and top parts intersect.
        /// </summary>
        public Vector2I CombinationPointLeft;
        /// <summary>
        /// Right-side counterpart of CombinationPointLeft. The gizmo code treats both points as
        /// local coordinates of the transform it is given.
        /// </summary>
        public Vector2I CombinationPointRight;

        /// <summary>
        /// Stretch context for top part (if any part exists).
        /// </summary>
        public ClothingStretchContext TopStretchLeft;
        /// <summary>
        /// Right-side counterpart of TopStretchLeft.
        /// </summary>
        public ClothingStretchContext TopStretchRight;

        #endregion
    }

    public static class ClothingCombinationGizmos
    {
        #region Public Methods and Operators

        public static void DrawGizmos(
            this CombinationSide combinationSide, Transform worldTransform, Color color, float pointRadius)
        {
            // The color stays set on Gizmos for any later gizmo calls.
            Gizmos.color = color;
            Gizmos.DrawSphere(worldTransform.TransformPoint(combinationSide.CombinationPoint.ToVector2()), pointRadius);
        }

        public static void DrawGizmos(
            this ClothingCombination clothingCombination, Transform worldTransform, Color combinationPointColor,
            float pointRadius)
        {
            Gizmos.color = combinationPointColor;
            Gizmos.DrawSphere(
                worldTransform.TransformPoint(clothingCombination.CombinationPointLeft.ToVector2()), pointRadius);
            Gizmos.DrawSphere(
                worldTransform.TransformPoint(clothingCombination.CombinationPointRight.ToVector2()), pointRadius);
        }

        /// <summary>
        /// Sets no color of its own, so it draws with whatever Gizmos.color the caller set last.
        /// </summary>
        public static void DrawGizmos(
            this ClothingTransition clothingTransition, Transform transform, float radius)
        {
            Gizmos.DrawSphere(transform.TransformPoint(clothingTransition.TransitionPointLeft.ToVector2()), radius);
            Gizmos.DrawSphere(transform.TransformPoint(clothingTransition.TransitionPointRight.ToVector2()), radius);
        }

        public static void DrawGizmos(
            this CombinationResult combinationResult, 
            Transform worldTransform, Color combinationPointColor, float pointRadius)
        {
            Gizmos.color = combinationPointColor;
            // The center point is drawn before the sides.
            Gizmos.DrawSphere(
                worldTransform.TransformPoint(combinationResult.CombinationPointCenter.ToVector2()), pointRadius);

            // Either side may be null, and a null side is skipped.
            if (combinationResult.CombinationLeft != null)
            {
                combinationResult.CombinationLeft.DrawGizmos(worldTransform, combinationPointColor, pointRadius);
            }

            if (combinationResult.CombinationRight != null)
            {
                combinationResult.CombinationRight.DrawGizmos(worldTransform, combinationPointColor, pointRadius);
            }
        }

        #endregion
    }
}
