namespace Belterex.Catalog.Core.ClothingCombination.Clipping {
	/// <summary>
	/// Direction in which an open cage path end is pushed out to the cage margin.
	/// </summary>
	public enum CageExtrusionType {
		AwayFromCenter,

		Vertical,

		Horizontal
	}
}
