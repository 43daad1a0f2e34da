/*
 * Raw contour storage made of a cycle list, a flat point list and a texture size. Cycles starts as
 * an empty list, Points starts as null, and GetPoint treats Points as circular.
 */
using System;
using System.Collections.Generic;

namespace Belterex.Catalog.Data.Contours
{
    [Serializable]
    public class ClothingContourData
    {
        #region Constructors and Destructors

        public ClothingContourData()
        {
            this.Cycles = new List<CycleData>();
        }

        #endregion

        #region Public Methods

        public Slash.Math.Algebra.Vectors.Vector2I GetPoint(int pointIndex)
        {
            if ((this.Points == null) || (this.Points.Count == 0))
            {
                return Slash.Math.Algebra.Vectors.Vector2I.Zero;
            }
            // Negative indices are raised by whole list lengths, then reduced modulo the count.
            // With 5 points, -1 gives 4 and 7 gives 2, while null or empty Points gives (0,0).
            while (pointIndex < 0)
            {
                pointIndex += this.Points.Count;
            }
            pointIndex %= this.Points.Count;
            return this.Points[pointIndex];
        }

        #endregion

        #region Fields

        public List<CycleData> Cycles;

        public List<Slash.Math.Algebra.Vectors.Vector2I> Points;

        public Slash.Math.Algebra.Vectors.Vector2I TextureSize;

        #endregion
    }
}
