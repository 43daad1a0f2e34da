using System;

namespace Belterex.Catalog.Data {
	/// <summary>
	/// Thickness range of a clothing part, handed to the part's shader as "_Curl".
	/// </summary>
	[Serializable]
	public class ClothingPartThickness {
		public float Min;

		public float Max;
	}
}
