/*
 * Data-bindable holder for two integer anchor points in local space; each setter writes through a
 * Property field.
 */
using Slash.Math.Algebra.Vectors;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Core.Clothings.Contexts
{
    /// <summary>
    /// Anchor points for a clothing in local space.
    /// </summary>
    public class ClothingAnchorsContext : Context
    {
        // Properties

        public Vector2I PuppetAnchor {
            get { return this.puppetAnchorProperty.Value; }
            set { this.puppetAnchorProperty.Value = value; }
        }

        /// <summary>
        /// ClothingContext fills both anchors by rounding the config's anchors at
        /// ClothingContourUtils.PixelsPerUnit, so the values lie on that grid.
        /// </summary>
        public Vector2I RailAnchor {
            get { return this.railAnchorProperty.Value; }
            set { this.railAnchorProperty.Value = value; }
        }

        // Fields

        private readonly Property<Vector2I> puppetAnchorProperty =
            new Property<Vector2I>();

        private readonly Property<Vector2I> railAnchorProperty =
            new Property<Vector2I>();
    }
}
