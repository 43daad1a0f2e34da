using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Tuck.Commands;
using Belterex.Catalog.Core.Tuck.Events;
using Belterex.Catalog.Core.Tuck.Models;

namespace Belterex.Catalog.Calsaza.Tuck.Views {
	/// <summary>
	/// Keeps the button's context in step with the tuck availability and state, and turns a press
	/// into a toggle request.
	/// </summary>
	public class ToggleTuckButtonMediator : DataContextMediator<ToggleTuckButtonView, ToggleTuckButtonContext> {
		[Inject]
		public ToggleTuckSignal ToggleTuckSignal { get; set; }

		[Inject]
		public TuckAvailabilityChangedSignal TuckAvailabilityChangedSignal { get; set; }

		[Inject]
		public TuckModel TuckModel { get; set; }

		[Inject]
		public TuckStateChangedSignal TuckStateChangedSignal { get; set; }

		protected override void RegisterContext(ToggleTuckButtonContext context) {
			base.RegisterContext(context);

			// Seeded from the model, because the signals only report later changes.
			context.IsAvailable = this.TuckModel.IsAvailable;
			context.IsTuckEnabled = this.TuckModel.IsTuckEnabled;
			context.Toggle += this.OnToggle;
			this.TuckAvailabilityChangedSignal.AddListener(this.OnTuckAvailabilityChanged);
			this.TuckStateChangedSignal.AddListener(this.OnTuckStateChanged);
		}

		protected override void UnregisterContext(ToggleTuckButtonContext context) {
			base.UnregisterContext(context);

			context.Toggle -= this.OnToggle;
			this.TuckAvailabilityChangedSignal.RemoveListener(this.OnTuckAvailabilityChanged);
			this.TuckStateChangedSignal.RemoveListener(this.OnTuckStateChanged);
		}

		private void OnToggle() {
			this.ToggleTuckSignal.Dispatch();
		}

		private void OnTuckAvailabilityChanged(bool isAvailable) {
			this.Context.IsAvailable = isAvailable;
		}

		private void OnTuckStateChanged(bool isTuckEnabled) {
			this.Context.IsTuckEnabled = isTuckEnabled;
		}
	}
}
