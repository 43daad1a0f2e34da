using System;
using Slash.Math.Algebra.Vectors;

namespace Belterex.Catalog.Data {
	/// <summary>
	/// Anchor points of a clothing in puppet units: where it sits on the puppet and on the rail.
	/// </summary>
	[Serializable]
	public class ClothingAnchors {
		public Vector2F PuppetAnchor;

		public Vector2F RailAnchor;
	}
}
