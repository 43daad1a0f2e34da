/*
 * Signal carrying ShareOnFacebookParams to whatever listens for it.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Core.Sharing.Facebook {
	public class ShareOnFacebookSignal : Signal<ShareOnFacebookParams> {
	}
}
