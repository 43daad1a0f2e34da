/*
 * Path through mesh vertices given by index, flagged closed or open, with membership and vertex
 * lookups.
 */
namespace Belterex.Catalog.Data.Contours
{
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Slash.Math.Algebra.Vectors;

#endregion

    [Serializable]
    public class MeshPath
    {
    #region Constructors

        public MeshPath()
        {
        }

    #endregion

    #region Public Methods

        public bool Contains(int index)
        {
            return this.VertexIndices.Contains(index);
        }

        /// <summary>
        /// Lazily selects meshVertices by each index without wrapping, unlike
        /// CycleData.GetVertices, so every index must lie inside the list.
        /// </summary>
        public IEnumerable<Vector3F> GetVertices(IList<Vector3F> meshVertices)
        {
            return this.VertexIndices.Select(vertexIndex => meshVertices[vertexIndex]);
        }

    #endregion

    #region Properties

        public bool IsClosed;
        public List<int> VertexIndices;

    #endregion
    }
}
