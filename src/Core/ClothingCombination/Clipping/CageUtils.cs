/*
 * Builds and combines clipping cages for clothing contours. FindCage turns each non-hole contour
 * cycle into closed paths by cutting out its open paths. It extends both ends of every path out to
 * the maxPointValue border with ExtrudeCagePathEnd and joins all paths into a single cage cycle,
 * while holes are carried over without change. IntersectCages feeds two cages into a Clipper
 * intersection, and AddPolygonToCage walks the resulting polygon tree to sort outer contours into
 * Cycles and holes into Holes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClipperLib;
using Slash.Math.Algebra.Vectors;
using Slash.Math.Utils;
using Belterex.Catalog.Core.Looks.Data;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Clipping
{
    public static class CageUtils
    {
        /// <summary>
        /// Adds border points before the first vertex (isStart) or after the last vertex of a path,
        /// placed by the sign of the vertex's offset from cageCenter. AwayFromCenter adds one point
        /// at length maxPointValue from the origin along that offset's direction; Vertical keeps
        /// the vertex X and sets Y to plus or minus maxPointValue; Horizontal adds a side point and
        /// a corner point. A zero offset component gives Math.Sign 0, so that coordinate becomes 0.
        /// </summary>
        public static void ExtrudeCagePathEnd(
            Vector2I pathEndVertex,
            CageExtrusionType pathEndExtrusionType,
            int maxPointValue,
            Vector2F cageCenter,
            List<ContourPoint> cagePathVertices,
            bool isStart)
        {
            var pathEndVertexFromCageCenter = pathEndVertex.ToVector2F() - cageCenter;
            // Index 0 prepends; Count, read once before any insert, appends and stays the
            // insertion point for both Horizontal inserts.
            var index = isStart ? 0 : cagePathVertices.Count;
            switch (pathEndExtrusionType)
            {
                case CageExtrusionType.AwayFromCenter:
                    var direction = pathEndVertexFromCageCenter.GetNormalized();
                    cagePathVertices.Insert(index, new ContourPoint((direction * maxPointValue).RoundToVector2I()));
                    break;

                case CageExtrusionType.Vertical:
                    cagePathVertices.Insert(index, new ContourPoint(pathEndVertex.X, Math.Sign(pathEndVertexFromCageCenter.Y) * maxPointValue));
                    break;

                case CageExtrusionType.Horizontal:
                    // Both branches insert twice at a fixed index, so the second insert lands
                    // before the first. At the start this yields corner, side point, first vertex;
                    // at the end, last vertex, side point, corner. Example: center (0,0), first
                    // vertex (30,-20), maxPointValue 100 gives (100,-100), (100,-20), (30,-20).
                    if (isStart)
                    {
                        cagePathVertices.Insert(index, new ContourPoint(
                            Math.Sign(pathEndVertexFromCageCenter.X) * maxPointValue,
                            pathEndVertex.Y));
                        cagePathVertices.Insert(index, new ContourPoint(
                            Math.Sign(pathEndVertexFromCageCenter.X) * maxPointValue,
                            Math.Sign(pathEndVertexFromCageCenter.Y) * maxPointValue));
                    }
                    else
                    {
                        cagePathVertices.Insert(index, new ContourPoint(
                            Math.Sign(pathEndVertexFromCageCenter.X) * maxPointValue,
                            Math.Sign(pathEndVertexFromCageCenter.Y) * maxPointValue));
                        cagePathVertices.Insert(index, new ContourPoint(
                            Math.Sign(pathEndVertexFromCageCenter.X) * maxPointValue,
                            pathEndVertex.Y));
                    }
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Computes cage for a clothing contour.
        /// </summary>
        /// <param name="contour">Contour to compute cage for.</param>
        /// <param name="maxPointValue">
        /// Maximum absolute value of contour points.
        /// Choose this value by how big you want the cage margins to be.
        /// </param>
        /// <returns>Computed cage.</returns>
        public static Cage FindCage(ClothingContour contour, int maxPointValue)
        {
            // A missing contour yields no cage, which IntersectCages treats as no restriction.
            if (contour == null)
            {
                return null;
            }

            var cage = new Cage
            {
                Cycles = new List<Cage.Cycle>(),
                Holes = new List<Cage.Cycle>()
            };
            var result = new List<ContourPoint>();

            foreach (var cycle in contour.Cycles)
            {
                // Holes are neither cut nor extruded; their points become the hole cycle's
                // vertices as they are.
                if (cycle.IsHole)
                {
                    cage.Holes.Add(new Cage.Cycle
                    {
                        Vertices = cycle.Points
                    });
                    continue;
                }

                var contourVertexCount = cycle.Points.Count;

                // Compute closed paths
                var closedPaths = new List<ClothingContourPath>
                {
                    new ClothingContourPath
                    {
                        // The initial path spans the whole cycle, from index 0 up to the vertex
                        // count.
                        StartContourIndex = 0,
                        EndContourIndex = contourVertexCount
                    }
                };
                if (cycle.OpenPaths != null)
                {
                    // Each open path is cut out of every current closed path and the pieces
                    // replace the list, so later open paths are cut from the pieces left by
                    // earlier ones.
                    foreach (var openPath in cycle.OpenPaths)
                    {
                        var newClosedPaths = new List<ClothingContourPath>();
                        foreach (var closedPath in closedPaths)
                        {
                            newClosedPaths.AddRange(closedPath.CutOut(openPath, contourVertexCount));
                        }

                        closedPaths = newClosedPaths;
                    }
                }

                foreach (var closedPath in closedPaths)
                {
                    var contourPoints = closedPath.GetVertices(cycle.Points).ToList();

                    // Extrude first point and last point
                    var firstVertex = contourPoints[0].Vertex;
                    // Indexing the first and last entries requires each closed path to yield at
                    // least one vertex.
                    var lastVertex = contourPoints[contourPoints.Count - 1].Vertex;

                    // Both ends are extruded horizontally toward the cage border on the side of
                    // contour.Center they lie on.
                    ExtrudeCagePathEnd(
                        firstVertex, CageExtrusionType.Horizontal, maxPointValue, contour.Center, contourPoints, isStart: true);
                    ExtrudeCagePathEnd(
                        lastVertex, CageExtrusionType.Horizontal, maxPointValue, contour.Center, contourPoints, isStart: false);

                    // Paths from all non-hole cycles are appended one after another into one
                    // vertex list.
                    result.AddRange(contourPoints);
                }
            }

            // The cage receives exactly one outer cycle, which is empty if the contour has no
            // non-hole cycles.
            cage.Cycles.Add(new Cage.Cycle
            {
                Vertices = result
            });

            return cage;
        }

        /// <summary>
        /// Computes cage that is intersection of two other cages.
        /// </summary>
        /// <param name="cage">One cage.</param>
        /// <param name="otherCage">Other cage.</param>
        /// <returns>Intersection cage.</returns>
        public static Cage IntersectCages(Cage cage, Cage otherCage)
        {
            // A null cage acts as unrestricted, so the other cage is returned as it is; two nulls
            // give null.
            if (cage == null)
            {
                return otherCage;
            }

            if (otherCage == null)
            {
                return cage;
            }

            // Add all cage paths to clipper
            var clipper = new Clipper();

            foreach (var cycle in cage.Cycles)
            {
                clipper.AddPath(cycle.Vertices, PolyType.ptSubject, closed: true);
            }

            // Holes go in as subject paths alongside the outer cycles; with even-odd filling, a
            // hole nested inside a cycle is left out of the filled area.
            foreach (var cycle in cage.Holes)
            {
                clipper.AddPath(cycle.Vertices, PolyType.ptSubject, closed: true);
            }

            foreach (var cycle in otherCage.Cycles)
            {
                clipper.AddPath(cycle.Vertices, PolyType.ptClip, closed: true);
            }

            foreach (var cycle in otherCage.Holes)
            {
                clipper.AddPath(cycle.Vertices, PolyType.ptClip, closed: true);
            }

            // Compute intersection
            var solutionPolygons = new PolyTree();
            // Execute returns false when clipping fails, and that result is turned into an
            // exception.
            var result = clipper.Execute(ClipType.ctIntersection, solutionPolygons, PolyFillType.pftEvenOdd);
            if (!result)
            {
                throw new Exception("Clipping cage with other cage failed");
            }

            // Convert polygons to cage
            var resultCage = new Cage();
            // The PolyTree root has no contour points of its own, so the walk skips it and only
            // its descendants add cycles.
            AddPolygonToCage(solutionPolygons, resultCage);

            return resultCage;
        }

        private static void AddPolygonToCage(PolyNode polyNode, Cage cage)
        {
            // Add points of polygon to cage
            if (polyNode.Contour.Count > 0)
            {
                var cageCycle = new Cage.Cycle()
                {
                    Vertices = polyNode.Contour
                };

                // Clipper marks each node as a hole or an outer contour, and that flag decides the
                // target list.
                if (polyNode.IsHole)
                {
                    cage.Holes.Add(cageCycle);
                }
                else
                {
                    cage.Cycles.Add(cageCycle);
                }
            }

            // Add child polygons
            foreach (var child in polyNode.Childs)
            {
                // Depth-first recursion, so outer contours nested inside holes are added as well.
                AddPolygonToCage(child, cage);
            }
        }

        /// <summary>
        /// Tells whether index lies in the ring range from startIndex to endIndex of a cycle with
        /// contourVertexCount vertices. Both bounds are first wrapped into the vertex range, which
        /// handles values down to minus the count. When start is not below end, the range wraps:
        /// count 10, start 8, end -8 becomes end 2 and is tested as 8 to 10 plus 0 to 2.
        /// </summary>
        private static bool DoesOpenPathInclude(int startIndex, int endIndex, int index, int contourVertexCount)
        {
            // Note: endIndex could be smaller than startIndex when open path crosses
            // edge of parameter range.
            startIndex = (startIndex + contourVertexCount) % contourVertexCount;
            endIndex = (endIndex + contourVertexCount) % contourVertexCount;
            if (startIndex >= endIndex)
            {
                return index.IsWithinBounds(startIndex, contourVertexCount) || index.IsWithinBounds(0, endIndex);
            }
            return index.IsWithinBounds(startIndex, endIndex);
        }
    }
}
