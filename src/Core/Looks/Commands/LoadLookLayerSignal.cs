/*
 * Signal whose dispatch runs LoadLookLayerCommand with the given parameters.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using strange.extensions.signal.impl;

    public class LoadLookLayerSignal : Signal<LoadLookLayerParams>
    {
    }
}
