/*
 * Signal that carries a look whose thumbnail is to be created.
 */
using Belterex.Catalog.Core.Looks;

namespace Belterex.Catalog.Core.Thumbnails.Signals
{
    public class CreateLookThumbnailSignal : strange.extensions.signal.impl.Signal<LookContext>
    {
    }
}
