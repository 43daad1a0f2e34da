/*
 * Cycle stored as indices into a shared vertex list, with open paths attached; the constructor
 * creates an empty OpenPaths list but leaves VertexIndices null until set.
 */
namespace Belterex.Catalog.Data.Contours
{
#region Using Directives

using System;
using System.Collections.Generic;
using Slash.Math.Algebra.Vectors;

#endregion

    [Serializable]
    public class CycleData
    {
    #region Constructors

        public CycleData()
        {
            this.OpenPaths = new List<ClothingContourPath>();
        }

    #endregion

    #region Public Methods

        /// <summary>
        /// Yields entries from indexStart up to but not including indexEnd, wrapping past the end.
        /// With six indices, (4, 2) gives positions 4, 5, 0, 1, and equal start and end give all
        /// six once. An empty VertexIndices makes the modulo divide by zero when enumeration
        /// starts.
        /// </summary>
        public IEnumerable<int> GetIndices(int indexStart, int indexEnd)
        {
            indexStart = (indexStart + this.VertexIndices.Count) % this.VertexIndices.Count;
            indexEnd = (indexEnd + this.VertexIndices.Count) % this.VertexIndices.Count;

            if (indexStart < indexEnd)
            {
                for (int index = indexStart; index < indexEnd; index++)
                {
                    yield return this.VertexIndices[index];
                }
            }
            else
            {
                for (int index = indexStart; index < this.VertexIndices.Count; index++)
                {
                    yield return this.VertexIndices[index];
                }
                for (int index = 0; index < indexEnd; index++)
                {
                    yield return this.VertexIndices[index];
                }
            }
        }

        /// <summary>
        /// Maps each stored index onto meshVertices with a modulo, so index 7 over 5 vertices reads
        /// item 2; a null list yields nothing.
        /// </summary>
        public IEnumerable<T> GetVertices<T>(List<T> meshVertices)
        {
            if (meshVertices == null)
            {
                yield break;
            }
            foreach (int vertexIndex in this.VertexIndices)
            {
                yield return meshVertices[vertexIndex % meshVertices.Count];
            }
        }

    #endregion

    #region Properties

        public List<ClothingContourPath> OpenPaths;
        public List<int> VertexIndices;

    #endregion

    }
}
