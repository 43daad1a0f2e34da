/*
 * Turns a clothing contour into a Unity Mesh. Triangulation is delegated to an
 * IContourTriangulation, and its vertices, UVs and triangle indices are copied into a new mesh.
 * The shared Instance uses the LibTessDotNet implementation with a scale of 1 / PixelsPerUnit, so
 * contour pixel coordinates come out in world units.
 */
using System.Collections.Generic;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Utils
{
    public class ContourToMeshConversion
    {
        #region Constructors and Destructors

        public ContourToMeshConversion(IContourTriangulation contourTriangulation)
        {
            this.contourTriangulation = contourTriangulation;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Built on first access and reused by all later callers.
        /// </summary>
        public static ContourToMeshConversion Instance
        {
            get
            {
                return instance
                       ?? (instance =
                           new ContourToMeshConversion(
                               new LibTessDotNetContourTriangulation(1f / ClothingContourUtils.PixelsPerUnit)));
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns null when tessellation fails; otherwise every call creates a new Mesh for the
        /// caller. UVs go to channel 0 only when the triangulation produced them, and all triangles
        /// go into submesh 0.
        /// </summary>
        public Mesh ConvertContourToMesh(ClothingContour contour)
        {
            List<Vector3> vertices;
            List<Vector2> uvs;
            List<int> triangles;
            bool success = contourTriangulation.Tessellate(contour, out vertices, out uvs, out triangles);
            if (!success)
            {
                return null;
            }

            var mesh = new Mesh();
            mesh.SetVertices(vertices);
            if (uvs != null)
            {
                mesh.SetUVs(0, uvs);
            }

            mesh.SetTriangles(triangles, 0);

            return mesh;
        }

        #endregion

        #region Fields

        private static ContourToMeshConversion instance;

        private readonly IContourTriangulation contourTriangulation;

        #endregion
    }
}
