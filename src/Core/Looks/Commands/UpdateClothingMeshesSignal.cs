/*
 * Signal whose dispatch runs UpdateClothingMeshesCommand for the given layer.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using Belterex.Catalog.Core.Looks.Contexts;
    using strange.extensions.signal.impl;

    public class UpdateClothingMeshesSignal : Signal<LookLayerContext>
    {
    }
}
