using System.Collections.Generic;
using UnityEngine;
using Belterex.Catalog.Core.ClothingCombination.Utils;

namespace Belterex.Catalog.Core.ClothingCombination.Views
{
    /// <summary>
    /// Lists the edges of a mesh's triangles.
    /// </summary>
    public static class ClothingEdgeDetector
    {
        public static Edge[] GetMeshEdgeIndices(Mesh mesh)
        {
            List<Edge> edges = new List<Edge>();

            // Loop over the individual triangles. Generate and collect the edges.
            // For each triangle (t0,t1,t2) the three edges are generated (t0,t1), (t0,t2) and (t1,t2).
            int[] meshTriangles = mesh.triangles;
            for (int triangle = 0; triangle < meshTriangles.Length; triangle += 3)
            {
                // Edges shared by two triangles appear twice; Edge equality lets callers count or
                // dedupe them.
                edges.Add(new Edge(meshTriangles[triangle], meshTriangles[triangle + 1]));
                edges.Add(new Edge(meshTriangles[triangle], meshTriangles[triangle + 2]));
                edges.Add(new Edge(meshTriangles[triangle + 1], meshTriangles[triangle + 2]));
            }

            // A trailing partial triangle would index out of range, so triangles must be a
            // multiple of three.
            return edges.ToArray();
        }
    }
}
