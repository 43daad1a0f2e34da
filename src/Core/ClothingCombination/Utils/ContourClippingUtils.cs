/*
 * Clips a clothing contour against a cage. The contour's cycles are first intersected with the
 * cage's cycles, and the cage's holes are then subtracted. Each resulting polygon becomes a cycle
 * of a new contour that keeps the source contour's anchor, scale and texture size. Vertices that
 * Clipper creates where edges cross get a UV from the CreateUV callback. MapUVs separately
 * recomputes every point's UV from its vertex. The two Clipper instances and both result lists are
 * static, so every call shares them and clears them before use.
 */
using System.Collections.Generic;
using ClipperLib;
using Slash.Math.Algebra.Vectors;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Belterex.Catalog.Core.Looks.Data;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Utils
{
    public static class ContourClippingUtils
    {
        #region Public Methods and Operators

        /// <summary>
        /// Returns null for a null contour or when either clipping pass fails. Returns the input
        /// contour object itself when the cage has no cycles, and otherwise a newly built contour.
        /// </summary>
        public static ClothingContour ComputeClipping(ClothingContour contour, Cage cage)
        {
            if (contour == null)
            {
                return null;
            }

            if (cage == null || cage.Cycles == null || cage.Cycles.Count == 0)
            {
                return contour;
            }

            // The clipper is static, so paths left from the previous call must be removed before
            // new ones are added.
            clipper.Clear();
            foreach (Cycle cycle in contour.Cycles)
            {
                // Every contour cycle is added as a closed subject path, so the intersection keeps
                // only contour area that lies inside the cage.
                clipper.AddPath(cycle.Points, PolyType.ptSubject, true);
            }

            foreach (Cage.Cycle cageCycle in cage.Cycles)
            {
                // Every cage cycle is added as a closed clip path.
                clipper.AddPath(cageCycle.Vertices, PolyType.ptClip, true);
            }

            intersectingPolygons.Clear();
            // NonZero filling counts a point as inside when its winding number is not zero, so
            // overlapping cage cycles act as one region instead of cancelling each other.
            bool success = clipper.Execute(
                ClipType.ctIntersection, intersectingPolygons, PolyFillType.pftNonZero, PolyFillType.pftNonZero);
            if (!success)
            {
                return null;
            }

            intersectingPolygonsWithHoles.Clear();
            // The second pass runs only when the cage has holes; otherwise the intersection result
            // is copied into the final list unchanged.
            if (cage.Holes.Count > 0)
            {
                holeClipper.Clear();
                foreach (List<ContourPoint> polygon in intersectingPolygons)
                {
                    holeClipper.AddPath(polygon, PolyType.ptSubject, true);
                }

                foreach (Cage.Cycle cageCycle in cage.Holes)
                {
                    holeClipper.AddPath(cageCycle.Vertices, PolyType.ptClip, true);
                }

                // Difference removes the hole areas from the intersected polygons.
                success = holeClipper.Execute(
                    ClipType.ctDifference, intersectingPolygonsWithHoles, PolyFillType.pftNonZero, PolyFillType.pftNonZero);
                if (!success)
                {
                    return null;
                }
            }
            else
            {
                foreach (List<ContourPoint> polygon in intersectingPolygons)
                {
                    intersectingPolygonsWithHoles.Add(polygon);
                }
            }

            // AnchorPuppet, TextureToPuppetScale and TextureSize are carried over so MapUVs can
            // compute UVs for the clipped contour in the same texture frame.
            var newContour = new ClothingContour
            {
                Cycles = new List<Cycle>(),
                AnchorPuppet = contour.AnchorPuppet,
                TextureToPuppetScale = contour.TextureToPuppetScale,
                TextureSize = contour.TextureSize
            };
            foreach (List<ContourPoint> polygon in intersectingPolygonsWithHoles)
            {
                var cycle = new Cycle {
                    Points = polygon,
                    IsHole = ClipperPolygonUtils.IsPolygonClockwise(polygon)
                };
                newContour.Cycles.Add(cycle);
            }

            return newContour;
        }

        /// <summary>
        /// Mutates the given contour in place by replacing each point with a copy that carries a
        /// new UV. With a null stretch, the point's own vertex is used; otherwise the vertex
        /// returned by stretch.Undo is used before the UV is computed.
        /// </summary>
        public static void MapUVs(ClothingContour contour, ClothingStretch.Logic.ClothingStretch stretch)
        {
            foreach (Cycle cycle in contour.Cycles)
            {
                for (int i = 0; i < cycle.Points.Count; i++)
                {
                    ContourPoint point = cycle.Points[i];

                    Vector2I modifiedVertex = stretch == null ? point.Vertex : stretch.Undo(point.Vertex);
                    Vector2F uv = ClothingContourUtils.ComputeUVPuppet(
                        modifiedVertex, contour.AnchorPuppet, contour.TextureToPuppetScale, contour.TextureSize);
                    cycle.Points[i] = new ContourPoint(point) {
                        UV = uv
                    };
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clipper calls this through ZFillFunction for every new intersection point. The UV is
        /// interpolated along edge2 only, and each endpoint's UV is weighted by the fraction of the
        /// edge length to the other endpoint. Example: edge2 has length 10 and the point lies 3
        /// from the bottom and 7 from the top. edge2TopDist is 0.7 and edge2BotDist is 0.3, so UV =
        /// 0.7 * bottom UV + 0.3 * top UV, which stays closer to the nearer bottom end.
        /// </summary>
        private static void CreateUV(
            ContourPoint edge1Bot, ContourPoint edge1Top, ContourPoint edge2Bot, ContourPoint edge2Top, 
            ref ContourPoint intersectionPoint)
        {
            // edge2 interpolate between top and bottom

            float edge2Dist = edge2Top.Vertex.GetDistance(edge2Bot.Vertex);
            // Both distances are normalized by the edge length, so they add up to 1 when the point
            // lies on the edge.
            float edge2TopDist = intersectionPoint.Vertex.GetDistance(edge2Top.Vertex) / edge2Dist;
            float edge2BotDist = intersectionPoint.Vertex.GetDistance(edge2Bot.Vertex) / edge2Dist;

            intersectionPoint.UV = (edge2Bot.UV * edge2TopDist) + (edge2Top.UV * edge2BotDist);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Reused output buffer for the intersection pass.
        /// </summary>
        private static readonly List<List<ContourPoint>> intersectingPolygons = new List<List<ContourPoint>>();

        /// <summary>
        /// Reused output buffer for the final polygons, after holes are removed or copied over
        /// unchanged.
        /// </summary>
        private static readonly List<List<ContourPoint>> intersectingPolygonsWithHoles = new List<List<ContourPoint>>();

        /// <summary>
        /// Used only for the hole difference pass.
        /// </summary>
        private static readonly Clipper holeClipper = new Clipper(0);

        /// <summary>
        /// Used for the intersection pass; its ZFillFunction hook assigns UVs to newly created
        /// vertices.
        /// </summary>
        private static readonly Clipper clipper = new Clipper(0) { ZFillFunction = CreateUV };

        #endregion
    }
}
