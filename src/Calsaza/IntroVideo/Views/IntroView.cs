/*
 * Wraps a VideoPlayer with prepare and play calls that do nothing when no player is assigned.
 */
using Slash.Unity.StrangeIoC.Views;
using UnityEngine;
using UnityEngine.Video;

namespace Belterex.Catalog.Calsaza.IntroVideo.Views {

	public class IntroView : StrangeView {

		public VideoPlayer VideoPlayer;

		public void PlayVideo() {
			if(this.VideoPlayer != null) {
				this.VideoPlayer.Play();
			}
		}

		public void PrepareVideo() {
			if(this.VideoPlayer != null) {
				this.VideoPlayer.Prepare();
			}
		}

	}

}
