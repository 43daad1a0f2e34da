using System;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Clothings.Signals
{
    /// <summary>
    ///   Signal that's fired to load a clothing that's shown in the catalog.
    /// </summary>
    public class LoadClothingVisualizationSignal : strange.extensions.signal.impl.Signal<ClothingContext, Action>
    {
    }
}
