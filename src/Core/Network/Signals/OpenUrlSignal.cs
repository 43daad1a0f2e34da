/*
 * Signal carrying the URL string that OpenUrlCommand opens.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Network.Signals {
    public class OpenUrlSignal : Signal<string> {
    }
}
