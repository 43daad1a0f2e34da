/*
 * Signal without payload that starts playback of the intro video.
 */
namespace Belterex.Catalog.Calsaza.IntroVideo.Commands {

	public class StartIntroSignal : strange.extensions.signal.impl.Signal {
	}

}
