using Slash.Math.Algebra.Vectors;

namespace Belterex.Catalog.Core.ClothingStretch.Logic
{
    /// <summary>
    /// Restrain stretch values to certain contour points
    /// </summary>
    public class StretchConstraint
    {
        public StretchConstraint()
        {
        }

        /// <summary>
        /// Gets or sets the stretch delta as multiplier of the width of the contour at the relative height of the stretch.
        /// </summary>
        public float Delta { get; set; }
        public bool LeftSide { get; set; }
        public Vector2F ContourPoint { get; set; }
    }
}
