/*
 * Signal carrying the desired call-to-action visibility as a bool.
 */
using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.Slideshow.Signals
{
	public class SetCallToActionVisibilitySignal : Signal<bool>
	{
	}
}
