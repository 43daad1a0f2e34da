// Stand-in for the engine's UnityEngine.Video.VideoPlayer (outside code, not in this repository):
// playback is not rebuilt; Prepare and Play make the player prepared at once, with a blank texture.
namespace UnityEngine.Video {
	public class VideoPlayer : Behaviour {
		RenderTexture outputTexture;

		public bool isPrepared { get; private set; }

		public bool isPlaying { get; private set; }

		public Texture texture {
			get { return this.isPrepared ? this.outputTexture : null; }
		}

		public void Prepare() {
			if (this.outputTexture == null) {
				this.outputTexture = new RenderTexture(16, 9, 0);
			}
			this.isPrepared = true;
		}

		public void Play() {
			this.Prepare();
			this.isPlaying = true;
		}

	}
}
