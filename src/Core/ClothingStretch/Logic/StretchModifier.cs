using System;
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.ClothingStretch.Utils;
using Slash.Math.Algebra.Vectors;
using Slash.Math.Geometry.Rectangles;
using Slash.Math.Utils;

namespace Belterex.Catalog.Core.ClothingStretch.Logic
{
    /// <summary>
    /// Widens or narrows a contour horizontally around StretchAnchor within a height band, easing
    /// from LowerStretchAmount at the lower limit to UpperStretchAmount at the upper limit.
    /// </summary>
    public class StretchModifier
    {
        private readonly RectangleF stretchArea;

        public StretchModifier(RectangleI contourBounds, StretchEaseFunction easeFunction, RectangleF stretchArea, float stretchAnchor)
        {
            this.Bounds = contourBounds;
            this.EaseFunction = easeFunction;
            this.stretchArea = stretchArea;
            this.StretchAnchor = stretchAnchor;
        }

        public RectangleI Bounds { get; private set; }

        public StretchEaseFunction EaseFunction { get; private set; }

        public float LowerLimit
        {
            get
            {
                return this.stretchArea.YMin;
            }
        }

        public float LowerStretchAmount { get; set; }

        /// <summary>
        /// The anchor of the stretch on the x-axis.
        /// A value of 0.0 makes the stretch values apply on the left boundary of the modifier rectangle.
        /// A value of 0.5 makes the stretch values apply on the center of the contour for the modifier height.
        /// A value of 1.0 makes the stretch values apply on the right boundary of the modifier rectangle.
        /// </summary>
        public float StretchAnchor { get; private set; }

        public RectangleF StretchArea
        {
            get
            {
                return this.stretchArea;
            }
        }

        public float UpperLimit
        {
            get
            {
                return this.stretchArea.YMax;
            }
        }

        public float UpperStretchAmount { get; set; }

        public IEnumerable<Vector2I> Apply(IList<Vector2I> meshVertices)
        {
            // A band with no height would divide by zero in the area value, so vertices pass
            // through unchanged.
            if (this.stretchArea.Size.Y <= 0)
            {
                return meshVertices;
            }

            return meshVertices.Select(vertex => this.DisplaceVertex(this.Bounds, vertex));
        }

        /// <summary>
        /// Gets the new position of a point.
        /// Based on its relative position inside the given bounds rectangle.
        /// </summary>
        /// <param name="bounds"></param>
        /// <param name="xRatio"></param>
        /// <param name="yRatio"></param>
        /// <returns></returns>
        public Vector2F DisplaceRelativePoint(RectangleI bounds, float xRatio, float yRatio)
        {
            float stretchValue;
            if (this.GetStretchValueForRelativePoint(yRatio, xRatio, out stretchValue))
            {
                // Scales the distance from the anchor by (1 + s): with anchor 0.5, x 0.9 and s
                // 0.5, x becomes 0.5 + 0.4 * 1.5 = 1.1.
                xRatio = this.StretchAnchor + (xRatio - this.StretchAnchor) * (1f + stretchValue);
            }

            return bounds.Position.ToVector2F() + new Vector2F(xRatio * bounds.Width, yRatio * bounds.Height);
        }

        public Vector2F DisplaceVertex(RectangleI bounds, Vector2F originalVertex)
        {
            Vector2I boundsMin = bounds.Min;
            Vector2F localVertex = originalVertex - boundsMin.ToVector2F();
            float yRatio = localVertex.Y * 1.0f / bounds.Height;
            float xRatio = localVertex.X * 1.0f / bounds.Width;
            float stretchValue;

            bool isVertexUsed = this.GetStretchValueForRelativePoint(yRatio, xRatio, out stretchValue);
            if (!isVertexUsed)
            {
                return originalVertex;
            }

            // The anchor is turned from a ratio into contour coordinates, e.g. XMin 100, width 200
            // and anchor 0.5 give 200.
            float stretchAnchor = bounds.XMin + bounds.Width * this.StretchAnchor;
            
            return new Vector2F(stretchAnchor + (originalVertex.X - stretchAnchor) * (1f + stretchValue), originalVertex.Y);
        }

        public Vector2I DisplaceVertex(RectangleI bounds, Vector2I originalVertex)
        {
            Vector2I boundsMin = bounds.Min;
            Vector2I localVertex = originalVertex - boundsMin;
            float yRatio = localVertex.Y * 1.0f / bounds.Height;
            float xRatio = localVertex.X * 1.0f / bounds.Width;
            float stretchValue;
            
            bool isVertexUsed = this.GetStretchValueForRelativePoint(yRatio, xRatio, out stretchValue);
            if (!isVertexUsed)
            {
                return originalVertex;
            }

            float stretchAnchor = bounds.XMin + bounds.Width * this.StretchAnchor;
            
            // The result is truncated toward zero by the int cast, so repeated integer application
            // can drift by a unit.
            return new Vector2I((int)(stretchAnchor + ((originalVertex.X - stretchAnchor) * (1 + stretchValue))), originalVertex.Y);
        }

        public Vector2I UndoDisplace(Vector2I displacedVertex)
        {
            RectangleI bounds = this.Bounds;
            Vector2I boundsMin = bounds.Min;
            Vector2I localVertex = displacedVertex - boundsMin;
            float yRatio = localVertex.Y * 1.0f / bounds.Height;
            float xRatio = localVertex.X * 1.0f / bounds.Width;
            float stretchValue;

            bool isVertexUsed = this.GetStretchValueForRelativePoint(yRatio, xRatio, out stretchValue);
            if (!isVertexUsed)
            {
                return displacedVertex;
            }

            float stretchAnchor = bounds.XMin + bounds.Width * this.StretchAnchor;
            
            return new Vector2I((int)(stretchAnchor + (displacedVertex.X - stretchAnchor) / (1f + stretchValue)), displacedVertex.Y);
        }

        private static float GetEaseInOutQuad(float t, float b, float c, float d)
        {
            // Standard quadratic ease in-out over duration d: accelerates in the first half,
            // decelerates in the second, reaching b + c at t = d.
            t /= d / 2;
            if (t < 1)
            {
                return (c / 2 * t * t) + b;
            }

            t--;
            return -c / 2 * ((t * (t - 2)) - 1) + b;
        }

        private static float GetEaseInQuad(float t, float b, float c, float d)
        {
            t /= d;
            return c * t * t + b;
        }

        private static float GetLinearStretchValue(float areaValue, float stretchValue)
        {
            return stretchValue * areaValue;
        }

        /// <summary>
        /// Gets the stretch value.
        /// Internal method that is responsible for tweening.
        /// Use <see cref="GetStretchValueForRelativePoint"/> from the outside because of additional area checking.
        /// </summary>
        /// <param name="areaValue">The area value (treat as the x axis of an X/Y tween chart).</param>
        /// <param name="stretchValue">The stretch value (treat as the y axis of an X/Y tween chart).</param>
        /// <returns></returns>
        private float GetStretchValue(float areaValue, float stretchValue)
        {
            switch (this.EaseFunction)
            {
                    case StretchEaseFunction.Linear:
                    return GetLinearStretchValue(areaValue, stretchValue);

                    case StretchEaseFunction.InOutQuad:
                    return GetEaseInOutQuad(areaValue, 0f, stretchValue, 1f);

                    case StretchEaseFunction.InQuad:
                    return GetEaseInQuad(areaValue, 0f, stretchValue, 1f);

                default:
                    // Any ease function not listed here throws, so a new enum value needs a case.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private bool GetStretchValueForRelativePoint(float yRatio, float xRatio, out float stretchValue)
        {
            // X is inclusive on both edges, so a point at x 0.5 falls in both the left and right
            // areas; Y uses IsWithinBounds instead.
            if (!xRatio.IsWithinBoundsInclusive(this.stretchArea.XMin, this.stretchArea.XMax)
                || !yRatio.IsWithinBounds(this.stretchArea.YMin, this.stretchArea.YMax))
            {
                stretchValue = 0f;
                return false;
            }

            if (this.stretchArea.Height <= 0)
            {
                stretchValue = 0f;
                return false;
            }

            // Calculate the normalized position inside the stretch modifier rectangle bounds (value of x axis).
            float areaValue = (yRatio - this.LowerLimit) / (this.UpperLimit - this.LowerLimit);

            // The actual ease (y axis).
            float easeValue = UpperStretchAmount - LowerStretchAmount;
            
            float startValue = this.LowerStretchAmount;
            // Eases from the lower amount towards the upper one: lower 0.1, upper 0.3, linear at
            // 0.5 gives 0.2.
            stretchValue = startValue + this.GetStretchValue(areaValue, easeValue);
            return true;
        }
    }
}
