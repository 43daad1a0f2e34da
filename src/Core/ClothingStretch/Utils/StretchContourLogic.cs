/*
 * Builds and applies horizontal stretch modifiers for a clothing contour. The public builder
 * splits the stretches by side and builds one chain of modifiers for each side. Each chain sorts
 * by height and eases from one stretch amount to the next in bands just below each height, then
 * eases back to zero above the last height. ApplyStretchModifiers then rewrites every contour
 * point in place, passing it through all modifiers in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.ClothingStretch.Contexts;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Belterex.Catalog.Data.Contours;
using Slash.Math.Geometry.Rectangles;

namespace Belterex.Catalog.Core.ClothingStretch.Utils
{
    /// <summary>
    /// Static class to manage the logic for stretching the contour of an item.
    /// </summary>
    public static class StretchContourLogic
    {
        /// <summary>
        /// A later modifier sees the output of earlier ones, and each step truncates x to int.
        /// </summary>
        public static void ApplyStretchModifiers(ClothingContour originalContour, IList<StretchModifier> stretchModifiers)
        {
            // An empty or null list leaves the contour unchanged.
            if (stretchModifiers == null || stretchModifiers.Count == 0)
            {
                return;
            }

            foreach (Cycle cycle in originalContour.Cycles)
            {
                for (int i = 0; i < cycle.Points.Count; i++)
                {
                    ContourPoint vertex = cycle.Points[i];
                    
                    Slash.Math.Algebra.Vectors.Vector2I vertexVector = vertex.Vertex;
                    foreach (StretchModifier stretchModifier in stretchModifiers)
                    {
                        vertexVector = stretchModifier.DisplaceVertex(stretchModifier.Bounds, vertexVector);
                    }

                    // The point is replaced by a new ContourPoint that carries over only the
                    // vertex and UV.
                    cycle.Points[i] = new ContourPoint(vertexVector) { UV = vertex.UV };
                }
            }
        }

        /// <summary>
        /// Example with blendDistance 0.1 and stretches (height 0.3, amount 0.2) and (0.35, 0.4):
        /// bands [0.2,0.3] ease 0→0.2 and [0.3,0.35] ease 0.2→0.4, then a closing band [0.35,0.45]
        /// eases 0.4→0. Null or empty input returns null.
        /// </summary>
        public static List<StretchModifier> CreateStretchModifiers(RectangleI contourBounds, List<ClothingStretchContext> stretches, bool leftSide, StretchEaseFunction easeFunction, float blendDistance)
        {
            if (contourBounds == null || stretches == null || stretches.Count == 0)
            {
                return null;
            }

            // Sorts the given list in place. The public overload passes filtered copies, so its
            // caller's list keeps its order.
            stretches.Sort(SortStretchByHeightRatioThanByAmount);

            List<StretchModifier> stretchModifiers = new List<StretchModifier>();
            float stretchFrom = 0f - blendDistance;
            float previousStretchAmount = 0f;

            foreach (var stretch in stretches)
            {
                float stretchTo = stretch.StretchAmount;
                float stretchHeightRatio = stretch.StretchHeightRatio;

                // A band never reaches below the previous stretch height. Its lower edge is at
                // most blendDistance below this height, so bands do not overlap.
                stretchFrom = Math.Max(stretchFrom, stretchHeightRatio - blendDistance);
                // A stretch at the same height as the previous one gives an empty band and is
                // skipped. With the sort, only the largest amount at a given height counts. With
                // blendDistance 0, no band is ever created here.
                if (stretchFrom < stretchHeightRatio)
                {
                    StretchModifier stretchModifier = new StretchModifier(
                        contourBounds,
                        easeFunction,
                        CreateStretchArea(leftSide, stretchFrom, stretchHeightRatio), 0.5f)
                                                      {
                                                          LowerStretchAmount = previousStretchAmount,
                                                          UpperStretchAmount = stretchTo
                                                      };
                    stretchModifiers.Add(stretchModifier);

                    previousStretchAmount = stretchTo;
                }

                stretchFrom = stretchHeightRatio;
            }

            // Ease out of the last stretch over the blend distance.
            {
                // Always added when there is input; with blendDistance 0 its height is zero, and
                // StretchModifier then displaces nothing.
                StretchModifier stretchModifier = new StretchModifier(
                    contourBounds,
                    easeFunction,
                    CreateStretchArea(leftSide, stretchFrom, stretchFrom + blendDistance),
                    0.5f) { LowerStretchAmount = previousStretchAmount, UpperStretchAmount = 0f };
                stretchModifiers.Add(stretchModifier);
            }

            return stretchModifiers;
        }

        /// <summary>
        /// Creates the stretch modifiers.
        /// </summary>
        /// <param name="contourBounds"></param>
        /// <param name="stretches"></param>
        /// <param name="easeFunction">The ease function chart. Default assumption is bounds between 0.0 and 1.0 on the x and y axis.</param>
        /// <param name="blendDistance"></param>
        /// <returns></returns>
        public static IList<StretchModifier> CreateStretchModifiers(RectangleI contourBounds, IList<ClothingStretchContext> stretches, StretchEaseFunction easeFunction, float blendDistance)
        {
            // Left-side modifiers come first in the result, so they are applied before right-side
            // ones.
            List<StretchModifier> left = CreateStretchModifiers(contourBounds, stretches.Where(stretch => stretch.LeftSide).ToList(), true, easeFunction, blendDistance);
            List<StretchModifier> right = CreateStretchModifiers(contourBounds, stretches.Where(stretch => !stretch.LeftSide).ToList(), false, easeFunction, blendDistance);

            if (left != null && right != null)
            {
                return left.Concat(right).ToList();
            }

            if (left != null)
            {
                return left;
            }

            // Null only when neither side has stretches.
            return right;
        }

        /// <summary>
        /// Creates a left or right side approachable stretch area.
        /// </summary>
        /// <param name="leftSide"></param>
        /// <param name="fromHeightRatio"></param>
        /// <param name="toHeightRatio"></param>
        private static RectangleF CreateStretchArea(bool leftSide, float fromHeightRatio, float toHeightRatio)
        {
            float xMin;
            float xMax;
            // With anchor 0.5, the left area covers the left half and the right area the right
            // half. The outer edge lies far past the 0..1 width, so points beyond the bounds are
            // still stretched.
            if (leftSide)
            {
                xMin = -1000f;
                xMax = 0.5f;
            }
            else
            {
                xMin = 0.5f;
                xMax = 1000f;
            }

            return RectangleF.FromBounds(xMin, fromHeightRatio, xMax, toHeightRatio);
        }

        /// <summary>
        /// Sorts stretches by height ratio.
        /// Higher amounts of stretching take priority on top of lower amounts if their height ratios are equal.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private static int SortStretchByHeightRatioThanByAmount(ClothingStretchContext x, ClothingStretchContext y)
        {
            // Ascending by height ratio.
            int heightRatioComparison = x.StretchHeightRatio.CompareTo(y.StretchHeightRatio);
            if (heightRatioComparison == 0)
            {
                // Bigger stretched items will be handled first.
                return -x.StretchAmount.CompareTo(y.StretchAmount);
            }

            return heightRatioComparison;
        }
    }
}
