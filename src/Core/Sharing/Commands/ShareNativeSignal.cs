/*
 * Signal carrying the PNG bytes and the share-sheet title, subject and text; ShareNativeCommand
 * writes the bytes to a file and shares it.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Sharing.Commands {
	public class ShareNativeSignal : Signal<ShareNativeParams> {
	}

	public class ShareNativeParams {
		public byte[] ImageData { get; set; }

		public string Title { get; set; }

		public string Text { get; set; }

		public string Subject { get; set; }
	}
}
