/*
 * Data for a Facebook share: image bytes, image name and message text.
 */
namespace Belterex.Catalog.Core.Sharing.Facebook {
	public class ShareOnFacebookParams {
		public byte[] ImageData;

		public string ImageName;

		public string Message;
	}
}
