/*
 * Mutable value type for one contour point, with integer coordinates and a float UV; equality and
 * hashing look only at X and Y, so points that differ only in UV are equal.
 */
namespace Belterex.Catalog.Data.Contours
{
#region Using Directives

using System;
using Slash.Math.Algebra.Vectors;
using Slash.Math.Algebra.Vectors.Extensions;

#endregion

    [Serializable]
    public struct ContourPoint
    {
    #region Constructors

        /// <summary>
        /// this() zero-initializes the struct first, which leaves UV at its default because only X
        /// and Y are set here.
        /// </summary>
        public ContourPoint(int x, int y) : this()
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// The only constructor that carries UV over.
        /// </summary>
        public ContourPoint(ContourPoint copy) : this()
        {
            this.X = copy.X;
            this.Y = copy.Y;
            this.UV = copy.UV;
        }

        public ContourPoint(Vector2I vertex) : this()
        {
            this.X = vertex.X;
            this.Y = vertex.Y;
        }

    #endregion

    #region Public Methods

        public override string ToString()
        {
            return string.Format("Vertex: {0}, UV: {1}", this.Vertex, this.UV);
        }

    #endregion

    #region Properties

        /// <summary>
        /// Built from X and Y on each read, so it always reflects the current fields.
        /// </summary>
        public Vector2I Vertex
        {
            get
            {
                return new Vector2I(this.X, this.Y);
            }
        }
        public Vector2F UV;
        public int X;
        public int Y;

    #endregion
        #region Equality

        public bool Equals(ContourPoint other)
        {
            return this.X.Equals(other.X) && this.Y.Equals(other.Y);
        }

        public static bool operator==(ContourPoint a, ContourPoint b)
        {
            return a.Equals(b);
        }

        public static bool operator!=(ContourPoint a, ContourPoint b)
        {
            return a.Equals(b) == false;
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            return obj is ContourPoint && this.Equals((ContourPoint) obj);
        }

        public override int GetHashCode()
        {
            // Hashes only the coordinate pair, matching Equals, which ignores UV.
            return this.Vertex.GetHashCode();
        }

        #endregion
    }
}
