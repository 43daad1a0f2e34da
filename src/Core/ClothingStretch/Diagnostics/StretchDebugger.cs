/*
 * In the Unity editor, when this object is selected, draws the stretch of the attached look
 * layer's context through StretchGizmos, then outlines each stretch modifier's area as that
 * modifier displaces it. Red and green lines mark the area's upper and lower height, and white
 * side lines trace how points shift as height rises. Every endpoint goes through
 * DisplaceRelativePoint, then into world space relative to this object. DrawGizmosMap decides for
 * each modifier whether it is drawn.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Belterex.Catalog.Core.ClothingStretch.Utils;
using Belterex.Catalog.Core.LookEditor.Views;
using Slash.Math.Algebra.Vectors;
using Slash.Math.Geometry.Rectangles;
using Slash.Unity.Common.Math;
using UnityEngine;

namespace Belterex.Catalog.Core.ClothingStretch.Diagnostics
{
    /// <summary>
    /// Script to help set stretch values.
    /// Should be attached to a <see cref="LookLayerView"/>.
    /// </summary>
    public class StretchDebugger : MonoBehaviour
    {
        public LookLayerView LookLayerView;

        /// <summary>
        /// Visibility for each modifier, keyed by instance because StretchModifier defines no
        /// equality of its own. Modifiers missing from it, such as a freshly rebuilt list, fall
        /// back to ShowNewStretchModifier.
        /// </summary>
        public readonly Dictionary<StretchModifier, bool> DrawGizmosMap = new Dictionary<StretchModifier, bool>();

        /// <summary>
        /// Height step between plotted points of the white side lines, as a fraction of the contour
        /// height; zero or less skips that plot.
        /// </summary>
        [Range(0.01f, 0.3f)]
        [Tooltip("Step to plot the ease function (in ratio unit)")]
        public float EasePlottingStep = 0.1f;
        public bool ShowNewStretchModifier = true;
        public float StretchPointRadius = 0.01f;

        private void DrawGizmos(StretchModifier stretchModifier)
        {
            if (stretchModifier == null)
            {
                return;
            }

            RectangleF stretchArea = stretchModifier.StretchArea;
            // Lines span at least the ratio range -1..1, and widen to the area's own XMin or XMax
            // where those reach further.
            float lineMinX = stretchArea.XMin < -1f ? stretchArea.XMin : -1f;
            float lineMaxX = stretchArea.XMax > 1f ? stretchArea.XMax : 1f;

            // Upper limit
            Gizmos.color = Color.red;
            DrawStretchedLine(stretchModifier, lineMinX, stretchArea.YMax, lineMaxX, stretchArea.YMax);

            // Lower limit
            Gizmos.color = Color.green;
            DrawStretchedLine(stretchModifier, lineMinX, stretchArea.YMin, lineMaxX, stretchArea.YMin);

            // Ease function
            if (EasePlottingStep > 0f)
            {
                float previousVertical = stretchModifier.LowerLimit;
                Gizmos.color = Color.white;
                // Walks up from LowerLimit while below YMax. For example, LowerLimit 0.2, YMax
                // 0.45 and step 0.1 draw 0.2-0.3 and 0.3-0.4 here, and the closing segments add
                // 0.4-0.45.
                for (float vertical = stretchModifier.LowerLimit + EasePlottingStep;
                    vertical < stretchArea.YMax;
                    vertical += EasePlottingStep)
                {
                    // Interpolation:
                    DrawStretchedLine(stretchModifier, lineMinX, previousVertical, lineMinX, vertical);
                    DrawStretchedLine(stretchModifier, lineMaxX, previousVertical, lineMaxX, vertical);

                    previousVertical = vertical;
                }

                // Ends the plot exactly at the upper limit, which the stepping loop stops short
                // of.
                DrawStretchedLine(stretchModifier, lineMinX, previousVertical, lineMinX, stretchArea.YMax);
                DrawStretchedLine(stretchModifier, lineMaxX, previousVertical, lineMaxX, stretchArea.YMax);
            }

            Gizmos.color = Color.yellow;
        }

        private void DrawStretchedLine(StretchModifier stretchModifier, float xRatioFrom, float yRatioFrom, float xRatioTo, float yRatioTo)
        {
            // Endpoints are ratios of Bounds; x moves only when the point lies inside the stretch
            // area.
            Vector2F from = stretchModifier.DisplaceRelativePoint(stretchModifier.Bounds, xRatioFrom, yRatioFrom);
            Vector2F to = stretchModifier.DisplaceRelativePoint(stretchModifier.Bounds, xRatioTo, yRatioTo);

            // Displaced points are in puppet space, so each is turned into a world offset and then
            // placed relative to this object's transform.
            Gizmos.DrawLine(transform.TransformPoint(ClothingContourUtils.ConvertPuppetOffsetToWorldOffset(from).ToVector3XY(0f)), transform.TransformPoint(ClothingContourUtils.ConvertPuppetOffsetToWorldOffset(to).ToVector3XY(0f)));
        }

        private void OnDrawGizmosSelected()
        {
            if (LookLayerView == null)
            {
                return;
            }

            if (LookLayerView.Context == null)
            {
                return;
            }

            if (LookLayerView.Context.Stretch == null)
            {
                return;
            }

            // The stretch is drawn before any modifier outline.
            StretchGizmos.DrawGizmos(LookLayerView.Context.Stretch, transform, StretchPointRadius);

            if (LookLayerView.Context.Stretch.StretchModifiers != null)
            {
                foreach (StretchModifier stretchModifier in LookLayerView.Context.Stretch.StretchModifiers)
                {
                    bool drawGizmo;
                    // Unknown modifiers use the default without being added to the map.
                    if (!DrawGizmosMap.TryGetValue(stretchModifier, out drawGizmo))
                    {
                        drawGizmo = ShowNewStretchModifier;
                    }

                    if (drawGizmo)
                    {
                        DrawGizmos(stretchModifier);
                    }
                }
            }
        }
    }
}
