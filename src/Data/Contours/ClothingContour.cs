/*
 * Represents a clothing outline as a list of point cycles together with a puppet anchor, a texture
 * size and a texture-to-puppet scale. Bounds and Center are derived from the vertices of every
 * cycle on first access and cached in private fields. The two intersection queries cast a
 * horizontal ray from an integer origin to the left or right. They share one edge scan and differ
 * only in the comparison that decides whether the furthest or the nearest crossing is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Slash.Math.Algebra.Vectors;
using Slash.Math.Geometry.Rectangles;

namespace Belterex.Catalog.Data.Contours
{
    [Serializable]
    public class ClothingContour
    {
        #region Constructors and Destructors

        /// <summary>
        /// Only the scale gets a starting value here. Cycles stays null until it is assigned, and
        /// Bounds, Center and the intersection methods all read it.
        /// </summary>
        public ClothingContour()
        {
            this.TextureToPuppetScale = Vector2F.One;
        }

        /// <summary>
        /// Builds a new Cycles list, passes each entry through Cycle's copy constructor and copies
        /// the scalar properties. The source's Cycles must not be null. Cached bounds and center
        /// are not carried over and are recomputed on first access.
        /// </summary>
        public ClothingContour(ClothingContour contour)
        {
            this.Cycles = new List<Cycle>(contour.Cycles.Count);
            foreach (var cycle in contour.Cycles)
            {
                this.Cycles.Add(new Cycle(cycle));
            }
            this.AnchorPuppet = contour.AnchorPuppet;
            this.TextureToPuppetScale = contour.TextureToPuppetScale;
            this.TextureSize = contour.TextureSize;
        }

        #endregion

        #region Properties

        public Vector2F AnchorPuppet { get; set; }

        /// <summary>
        /// Computed from all vertices on the first read and then returned from the field, so later
        /// changes to Cycles don't update it.
        /// </summary>
        public RectangleI Bounds
        {
            get
            {
                return this.bounds ??
                       (this.bounds =
                           BoundsUtils.ComputeBounds(this.Cycles.SelectMany(cycle => cycle.Points).Select(point => point.Vertex)));
            }
        }

        public Vector2F Center
        {
            get
            {
                // A nullable field is used because Vector2F is a value type that has no null to
                // mark "not yet computed".
                if (!this.center.HasValue)
                {
                    this.center =
                        BoundsUtils.ComputeCenter(
                            this.Cycles.SelectMany(cycle => cycle.Points).Select(point => point.Vertex.ToVector2F()));
                }
                return this.center.Value;
            }
        }

        public Vector2I TextureSize { get; set; }

        public Vector2F TextureToPuppetScale { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Squared distances order candidates the same way as real distances without taking a
        /// square root. A positive comparison means the new crossing is further away, so the
        /// largest distance is kept.
        /// </summary>
        public Vector2F? FindFurthestIntersection(Vector2I origin, int directionX)
        {
            Vector2F origin2F = origin.ToVector2F();

            return FindIntersection(origin2F, directionX, (intersectionA, intersectionB) =>
            {
                var d = (intersectionA - origin2F).SquareMagnitude;
                return d.CompareTo((intersectionB - origin2F).SquareMagnitude);
            });
        }

        public Vector2F? FindNearestIntersection(Vector2I origin, int directionX)
        {
            Vector2F origin2F = origin.ToVector2F();

            return FindIntersection(origin2F, directionX, (intersectionA, intersectionB) =>
            {
                var d = (intersectionA - origin2F).SquareMagnitude;
                // Negating the comparison makes the closer crossing rank higher, so
                // FindIntersection keeps the smallest distance.
                return d.CompareTo((intersectionB - origin2F).SquareMagnitude) * -1;
            });
        }

        /// <summary>
        /// Scans every edge of every cycle, including the closing edge from the last point back to
        /// the first. It keeps the crossing that intersectionCompareFunc ranks highest and returns
        /// null when no edge spans origin.Y on the requested side.
        /// </summary>
        private Vector2F? FindIntersection(Vector2F origin, int directionX, Func<Vector2F, Vector2F, int> intersectionCompareFunc)
        {
            var originY = origin.Y;
            Vector2F? resultIntersection = null;
            foreach (var cycle in this.Cycles)
            {
                for (var i = 0; i < cycle.Points.Count; i++)
                {
                    var vertexA = cycle.Points[i].Vertex;
                    var vertexB = cycle.Points[(i + 1) % cycle.Points.Count].Vertex;
                    // Ordering the endpoints by Y lets the range test and the interpolation work
                    // whichever way the edge runs.
                    var edgeSmall = vertexA.Y < vertexB.Y ? vertexA : vertexB;
                    var edgeLarge = vertexA.Y < vertexB.Y ? vertexB : vertexA;

                    if (originY >= edgeSmall.Y && originY <= edgeLarge.Y)
                    {
                        var deltaY = edgeLarge.Y - edgeSmall.Y;
                        Vector2F intersection;
                        if (deltaY > 0)
                        {
                            // Linear interpolation along the edge: for an edge from (0,0) to
                            // (10,10) and an origin Y of 5, delta is 0.5 and the crossing is
                            // (5,5). Multiplying by 1f forces float division of the integer
                            // difference.
                            var delta = (originY - edgeSmall.Y) * 1f / deltaY;
                            intersection = edgeSmall.ToVector2F() + (edgeLarge - edgeSmall).ToVector2F() * delta;
                        }
                        else
                        {
                            // A horizontal edge lying on the ray yields a single endpoint rather
                            // than the whole segment.
                            intersection = edgeSmall.ToVector2F();
                        }

                        // Keeps only crossings on the requested side: a directionX of 1 means
                        // right and -1 means left. A crossing exactly at the origin's X has sign
                        // 0, so it is dropped for either direction.
                        if (Math.Sign((intersection - origin).X) != directionX)
                        {
                            continue;
                        }

                        if ((resultIntersection == null) || (intersectionCompareFunc(intersection, resultIntersection.Value) > 0))
                        {
                            resultIntersection = intersection;
                        }
                    }
                }
            }
            return resultIntersection;
        }

        #endregion

        #region Fields

        public List<Cycle> Cycles;

        private RectangleI bounds;

        private Vector2F? center;

        #endregion
    }
}
