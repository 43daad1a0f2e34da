/*
 * Holds the outcome of combining two clothing items: a center point and, per side, a
 * CombinationSide that places a combination point between a top and a bottom anchor by the two
 * stretchabilities.
 */
using System;
using Slash.Math.Algebra.Vectors;

namespace Belterex.Catalog.Core.ClothingCombination.Data
{
    [Serializable]
    public class CombinationResult
    {
        public CombinationSide CombinationLeft;

        public Vector2I CombinationPointCenter;

        public CombinationSide CombinationRight;
    }

    public class CombinationSide
    {
        public readonly Vector2F CombinationPoint;
        private readonly Vector2F anchorBottom;
        private readonly Vector2F anchorTop;

        public CombinationSide(Vector2F anchorTop, int topStretchability, Vector2F anchorBottom, int bottomStretchability)
        {
            this.anchorTop = anchorTop;
            this.anchorBottom = anchorBottom;

            var fullVector = anchorBottom - anchorTop;
            var stretchabilitySum = topStretchability + bottomStretchability;
            if (stretchabilitySum <= 0)
            {
                stretchabilitySum = 1;
            }
            // The point lies topStretchability/sum of the way from the top anchor: anchors (0,0)
            // and (10,0) with stretchabilities 3 and 1 give (7.5,0). A non-positive sum becomes 1.
            this.CombinationPoint = anchorTop + fullVector * topStretchability / stretchabilitySum;
        }

        public Vector2F AnchorBottom
        {
            get { return this.anchorBottom; }
        }

        public Vector2F AnchorTop
        {
            get { return this.anchorTop; }
        }

        /// <summary>
        /// Divides the bottom anchor's distance to the combination point by its distance to
        /// stretchPoint and negates it; the top variant measures from the top anchor, unnegated.
        /// </summary>
        public float GetStretchValueBottom(Vector2I stretchPoint)
        {
            float stretchVectorLength = (CombinationPoint - this.anchorBottom).Magnitude;
            float valueVectorLength = (this.anchorBottom - stretchPoint.ToVector2F()).Magnitude;
            return -stretchVectorLength / valueVectorLength;
        }

        public float GetStretchValueTop(Vector2I stretchPoint)
        {
            float stretchVectorLength = (this.anchorTop - CombinationPoint).Magnitude;
            float valueVectorLength = (this.anchorTop - stretchPoint.ToVector2F()).Magnitude;
            return stretchVectorLength / valueVectorLength;
        }
    }
}
