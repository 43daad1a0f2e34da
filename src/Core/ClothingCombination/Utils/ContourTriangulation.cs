/*
 * Tessellates a clothing contour into triangles with LibTessDotNet. Each cycle is added as a
 * tessellator contour whose vertices carry their UV as user data. The tessellator splits the shape
 * into triangles using the even-odd rule. Positions, multiplied by the scale, and UVs are returned
 * as parallel lists indexed by the triangle list. Each instance creates one Tess object with
 * pooling and reuses it for every call.
 */
using System.Collections.Generic;
using System.Linq;
using LibTessDotNet;
using Slash.Math.Algebra.Vectors;
using Slash.Unity.Common.Math;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Utils
{
    public interface IContourTriangulation
    {
        #region Public Methods and Operators

        bool Tessellate(
            ClothingContour contour, out List<Vector3> vertices, out List<Vector2> uvs, out List<int> triangles);

        #endregion
    }

    public class LibTessDotNetContourTriangulation : IContourTriangulation
    {
        #region Constructors and Destructors

        /// <summary>
        /// scale multiplies every output position. Setting the normal to Vector3.forward fixes the
        /// plane and orientation the tessellator projects onto, so it does not estimate its own
        /// normal.
        /// </summary>
        public LibTessDotNetContourTriangulation(float scale)
        {
            this.scale = scale;
            this.tess = new Tess {
                Normal = new Vec3 {
                    X = Vector3.forward.x, Y = Vector3.forward.y, Z = Vector3.forward.z
                }, 
                UsePooling = true
            };
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// All out lists stay null on failure. Returns false for a null contour or null cycles, and
        /// when the tessellator produced no elements.
        /// </summary>
        public bool Tessellate(
            ClothingContour contour, out List<Vector3> vertices, out List<Vector2> uvs, out List<int> triangles)
        {
            vertices = null;
            uvs = null;
            triangles = null;

            if (contour == null || contour.Cycles == null)
            {
                return false;
            }

            foreach (Cycle cycle in contour.Cycles)
            {
                var points = new List<ContourVertex>();
                for (int i = 0; i < cycle.Points.Count; i++)
                {
                    ContourPoint point = cycle.Points[i];

                    Vector2F uv = point.UV;
                    var contourVertex = new ContourVertex {
                        Position = new Vec3 {
                            X = point.X, Y = point.Y
                        }, 
                        Data = uv
                    };
                    points.Add(contourVertex);
                }

                tess.AddContour(points.ToArray());
            }

            // EvenOdd makes nested cycles alternate between inside and outside, so holes are cut
            // out by nesting alone; Cycle.IsHole is not read here. A polygon size of 3 yields
            // triangles. When the tessellator creates a new vertex, the callback builds its UV as
            // the weighted sum of the first three source UVs.
            tess.Tessellate(
                WindingRule.EvenOdd, ElementType.Polygons, 3, 
                (position, data, weights) => {
                    var first = (Vector2F)data[0];
                    var second = (Vector2F)data[1];
                    Vector2F third = (Vector2F)data[2];

                    return (first * weights[0]) + (second * weights[1]) + (third * weights[2]);
                });
            if (tess.Elements == null)
            {
                return false;
            }

            // Elements holds three vertex indices per triangle, pointing into Vertices.
            triangles = new List<int>(tess.Elements);

            // Example: with a scale of 0.01, a point at pixel x = 200 ends up at x = 2.
            vertices = new List<Vector3>(
                tess.Vertices.Select(
                    vertex => new Vector3(vertex.Position.X, vertex.Position.Y, vertex.Position.Z) * scale));

            // UVs are built in the same vertex order, so index i in vertices and in uvs refers to
            // the same vertex.
            uvs = new List<Vector2>(tess.Vertices.Select(vertex => ((Vector2F)vertex.Data).ToVector2()));

            return true;
        }

        #endregion

        #region Fields

        private readonly Tess tess;

        private readonly float scale = 1f;

        #endregion
    }
}
