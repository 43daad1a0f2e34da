using Belterex.Catalog.Core.Clothings.Contexts;
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.ClothingVariants.Signals
{
    /// <summary>
    /// Signal to request changing a clothing to another variant.
    /// Needs the <see cref="ClothingContext"/> of the new variant as the signal payload.
    /// </summary>
    public class ChangeClothingVariantSignal : Signal<ClothingContext>
    {
    }
}
