/*
 * Finds axis-aligned bounds and their centers for float and integer 2D point sets. One pass keeps
 * the smallest and largest X and Y seen, and the rectangle is built from those four limits. An
 * empty set gives a zero rectangle at the origin. The center overloads take the Center of that
 * rectangle.
 */
using System;
using System.Collections.Generic;
using Slash.Math.Algebra.Vectors;
using Slash.Math.Geometry.Rectangles;

namespace Belterex.Catalog.Data
{
    public static class BoundsUtils
    {
        #region Public Methods and Operators

        public static RectangleF ComputeBounds(IEnumerable<Vector2F> vertices)
        {
            // Min starts at the largest value and max at the most negative one, so the first
            // vertex replaces all four; for (1,2) and (3,-1) this gives X 1 to 3 and Y -1 to 2.
            float minX = float.MaxValue;
            float minY = float.MaxValue;
            float maxX = float.MinValue;
            float maxY = float.MinValue;

            foreach (var vertex in vertices)
            {
                minX = Math.Min(minX, vertex.X);
                minY = Math.Min(minY, vertex.Y);
                maxX = Math.Max(maxX, vertex.X);
                maxY = Math.Max(maxY, vertex.Y);
            }

            // Min can only exceed max when the loop saw no vertex.
            if (minX > maxX)
            {
                return new RectangleF(0, 0, 0, 0);
            }

            return RectangleF.FromBounds(minX, minY, maxX, maxY);
        }

        public static Vector2F ComputeCenter(IEnumerable<Vector2F> vertices)
        {
            // An empty set yields the center of the zero rectangle.
            var bounds = ComputeBounds(vertices);
            return bounds.Center;
        }

        public static RectangleI ComputeBounds(IEnumerable<Vector2I> vertices)
        {
            int minX = int.MaxValue;
            int minY = int.MaxValue;
            int maxX = -int.MaxValue;
            int maxY = -int.MaxValue;

            foreach (var vertex in vertices)
            {
                minX = Math.Min(minX, vertex.X);
                minY = Math.Min(minY, vertex.Y);
                maxX = Math.Max(maxX, vertex.X);
                maxY = Math.Max(maxY, vertex.Y);
            }
            // Same empty-input check as the float overload.
            if (minX > maxX)
            {
                return new RectangleI(0, 0, 0, 0);
            }
            return RectangleI.FromBounds(minX, minY, maxX, maxY);
        }

        public static Vector2I ComputeCenter(IEnumerable<Vector2I> vertices)
        {
            var bounds = ComputeBounds(vertices);
            return bounds.Center;
        }

        #endregion
    }
}
