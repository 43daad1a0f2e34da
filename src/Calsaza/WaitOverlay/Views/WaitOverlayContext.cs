/*
 * Holds the overlay's bindable state. Each property wraps a Property, so the UI sees changes to
 * the visibility and message that WaitOverlayMediator sets.
 */
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Calsaza.WaitOverlay.Views {
	public class WaitOverlayContext : Context {
		private readonly Property<bool> isVisibleProperty = new Property<bool>();

		private readonly Property<string> messageProperty = new Property<string>();

		public bool IsVisible {
			get { return this.isVisibleProperty.Value; }
			set { this.isVisibleProperty.Value = value; }
		}

		public string Message {
			get { return this.messageProperty.Value; }
			set { this.messageProperty.Value = value; }
		}
	}
}
