using strange.extensions.signal.impl;

namespace Belterex.Catalog.Calsaza.LayerStack.Signals {

	/// <summary>
	/// Sets the layer stack visible or invisible.
	/// Dispatches: bool showLayerStack.
	/// </summary>
	public class SetLayerStackVisibilitySignal : Signal<bool> {
	}

}
