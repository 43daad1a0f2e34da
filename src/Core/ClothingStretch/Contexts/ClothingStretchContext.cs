/*
 * Data context for one clothing stretch: the combination result, the original point, the stretch
 * amount and height ratio, and which side is stretched.
 */
using Slash.Math.Algebra.Vectors;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.ClothingCombination.Data;

namespace Belterex.Catalog.Core.ClothingStretch.Contexts
{
    public class ClothingStretchContext : Context
    {
        public CombinationResult CombinationResult { get; set; }

        public Vector2F OriginalPoint { get; set; }

        public float StretchAmount { get; set; }

        public float StretchHeightRatio { get; set; }

        public bool LeftSide { get; set; }
    }
}
