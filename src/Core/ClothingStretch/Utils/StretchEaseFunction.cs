namespace Belterex.Catalog.Core.ClothingStretch.Utils {
	/// <summary>
	/// How a stretch fades in over its area (evaluated by StretchModifier).
	/// </summary>
	public enum StretchEaseFunction {
		Linear,

		InQuad,

		InOutQuad
	}
}
