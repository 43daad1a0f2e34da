/*
 * Supplies a VideoPlayer's texture to data binding. It polls each frame until the player is
 * prepared and has a texture, then reports the value once.
 */
using Slash.Unity.DataBind.Foundation.Providers.Getters;
using UnityEngine;
using UnityEngine.Video;

namespace Belterex.Catalog.Calsaza.IntroVideo.Views {

	public class VideoPlayerTextureProvider : ComponentDataProvider<VideoPlayer, Texture> {

		private VideoPlayer currentTarget;

		private bool isInitialized;

		protected override void AddListener(VideoPlayer target) {
			this.currentTarget = target;
			// Resetting the flag makes a newly attached player trigger one fresh notification.
			this.isInitialized = false;
		}

		protected override Texture GetValue(VideoPlayer target) {
			return target.texture;
		}

		protected override void RemoveListener(VideoPlayer target) {
			this.currentTarget = null;
		}

		protected void Update() {
			if(this.isInitialized || this.currentTarget == null) {
				return;
			}

			if(currentTarget.texture != null && currentTarget.isPrepared) {
				this.isInitialized = true;
				this.OnTargetValueChanged();
			}
		}

	}

}
