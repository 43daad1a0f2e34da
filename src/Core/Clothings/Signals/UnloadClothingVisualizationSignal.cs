using strange.extensions.signal.impl;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Clothings.Signals
{
    /// <summary>
    ///   Signal that's fired to unload a clothing that's already shown in the catalog.
    /// </summary>
    public class UnloadClothingVisualizationSignal : Signal<ClothingContext>
    {
    }
}
