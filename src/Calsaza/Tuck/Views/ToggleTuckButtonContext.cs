using System;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Calsaza.Tuck.Views {
	/// <summary>
	/// Bindable state of the tuck toggle: shown while the look allows tucking, with the current
	/// tuck state. Toggle is raised when the button is pressed; whoever listens does the toggling.
	/// </summary>
	public class ToggleTuckButtonContext : Context {
		private readonly Property<bool> isAvailableProperty = new Property<bool>();

		private readonly Property<bool> isTuckEnabledProperty = new Property<bool>();

		public event Action Toggle;

		public bool IsAvailable {
			get { return this.isAvailableProperty.Value; }
			set { this.isAvailableProperty.Value = value; }
		}

		public bool IsTuckEnabled {
			get { return this.isTuckEnabledProperty.Value; }
			set { this.isTuckEnabledProperty.Value = value; }
		}

		public void DoToggle() {
			this.Toggle?.Invoke();
		}
	}
}
