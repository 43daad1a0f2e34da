using Belterex.Catalog.Core.Clothings.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.ClothingVariants.Signals
{
    /// <summary>
    /// Signal to notify that a look's clothing was changed to another variant.
    /// </summary>
    public class ClothingVariantChangedSignal : Signal<ClothingVariantChangedData>
    {
    }

    public class ClothingVariantChangedData
    {
        /// <summary>
        /// Both are set by the command; the previous variant is the one removed from the look.
        /// </summary>
        public ClothingContext CurrentClothingVariant;
        public ClothingContext PreviousClothingVariant;
    }
}
