/*
 * Parameterless signal that SharingModule binds to ShareEditingLookCommand.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Sharing.Commands {
	public class ShareEditingLookSignal : Signal {
	}
}
