using System;
using Slash.Math.Algebra.Vectors;

namespace Belterex.Catalog.Data {
	/// <summary>
	/// One gallery image of a clothing: the asset in its bundle and the texture size in pixels.
	/// </summary>
	[Serializable]
	public class ClothingGalleryImageData {
		public string AssetName;

		public Vector2I TextureSize;
	}
}
