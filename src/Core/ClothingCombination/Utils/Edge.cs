/*
 * An undirected mesh edge given by two vertex indices. The smaller index is always stored first,
 * so Edge(3, 7) and Edge(7, 3) compare equal and hash alike.
 */
using System;

namespace Belterex.Catalog.Core.ClothingCombination.Utils
{
    public struct Edge
    {
        #region Public Fields

        public int V1Index;

        public int V2Index;

        #endregion

        #region Constructors and Destructors

        public Edge(int v1, int v2)
            : this()
        {
            // Sorting the indices here is what makes equality and hashing independent of
            // direction.
            this.V1Index = Math.Min(v1, v2);
            this.V2Index = Math.Max(v1, v2);
        }

        #endregion

        #region Public Methods and Operators

        public bool Equals(Edge other)
        {
            return this.V1Index == other.V1Index && this.V2Index == other.V2Index;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is Edge && this.Equals((Edge)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiplication wrap on overflow instead of throwing in a
                // checked context.
                return (this.V1Index * 397) ^ this.V2Index;
            }
        }

        /// <summary>
        /// True when either endpoint equals the given index.
        /// </summary>
        public bool HasVertex(int vertexIndex)
        {
            return this.V1Index == vertexIndex || this.V2Index == vertexIndex;
        }

        #endregion
    }
}
