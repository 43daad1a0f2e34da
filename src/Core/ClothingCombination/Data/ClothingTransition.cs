using Slash.Math.Algebra.Vectors;

namespace Belterex.Catalog.Core.ClothingCombination.Data
{
    /// <summary>
    ///   Transition of one clothing item to another.
    /// </summary>
    public class ClothingTransition
    {
        /// <summary>
        ///   Left transition contour point of bottom clothing item.
        /// </summary>
        public Vector2I TransitionPointLeft;

        /// <summary>
        ///   Right transition contour point of bottom clothing item.
        /// </summary>
        public Vector2I TransitionPointRight;

        /// <summary>
        /// Lists both transition points, for debugging.
        /// </summary>
        public override string ToString()
        {
            return string.Format("TransitionPointLeft: {0}, TransitionPointRight: {1}", this.TransitionPointLeft, this.TransitionPointRight);
        }
    }
}
