/*
 * Converts between a clothing's local and puppet coordinates by adding or subtracting its integer
 * puppet anchor; e.g. anchor (5, 10) maps local (1, 2) to (6, 12). Anchors is null when Config is
 * null.
 */
using Belterex.Catalog.Core.Clothings.Contexts;
using Slash.Math.Algebra.Vectors;

namespace Belterex.Catalog.Core.Clothings.Data
{
    public static class ClothingDataUtils
    {
        // Statics

        public static Vector2I LocalToPuppetPosition(ClothingContext clothing, Vector2I localPosition)
        {
            return localPosition + clothing.Anchors.PuppetAnchor;
        }

        public static Vector2I PuppetToLocalPosition(ClothingContext clothing, Vector2I puppetPosition)
        {
            return puppetPosition - clothing.Anchors.PuppetAnchor;
        }
    }
}
