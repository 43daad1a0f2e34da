/*
 * Contour cycle with a hole flag, open paths and points. The copy constructor gives the new cycle
 * its own lists and path objects, so changes to either instance leave the other untouched, and
 * null lists stay null.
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
    public class Cycle
    {
    #region Constructors

        public Cycle(Cycle cycle)
        {
            this.IsHole = cycle.IsHole;
            if (cycle.OpenPaths != null)
            {
                this.OpenPaths = new List<ClothingContourPath>(cycle.OpenPaths.Count);
                foreach (ClothingContourPath clothingContourPath in cycle.OpenPaths)
                {
                    this.OpenPaths.Add(new ClothingContourPath(clothingContourPath));
                }
            }
            else
            {
                this.OpenPaths = null;
            }


            // ContourPoint is a struct, so the new list holds copies of the points rather than
            // shared instances.
            this.Points = cycle.Points != null ? new List<ContourPoint>(cycle.Points) : null;
        }

        public Cycle()
        {
        }

    #endregion

    #region Properties

        public bool IsHole;
        public List<ClothingContourPath> OpenPaths;
        public List<ContourPoint> Points;

    #endregion
    }
}
