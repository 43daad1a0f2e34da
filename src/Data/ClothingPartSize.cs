using System;

namespace Belterex.Catalog.Data {
	/// <summary>
	/// Size of a clothing part, handed to the part's shader as "_Size".
	/// </summary>
	[Serializable]
	public class ClothingPartSize {
		public float Width;

		public float Height;
	}
}
