/*
 * Carries the layer to load and the optional success and failure callbacks to
 * LoadLookLayerCommand.
 */
namespace Belterex.Catalog.Core.Looks.Commands
{
    using Belterex.Catalog.Core.Looks.Contexts;
    using System;

    public class LoadLookLayerParams
    {
        public LookLayerContext LookLayer { get; set; }

        public Action OnSuccess { get; set; }

        public Action<Exception> OnError { get; set; }
    }
}
