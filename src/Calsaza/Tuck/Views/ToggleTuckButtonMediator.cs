using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Calsaza.Designer.Views;
using Belterex.Catalog.Core.Tuck.Events;
using Belterex.Catalog.Core.Tuck.Models;

namespace Belterex.Catalog.Calsaza.Tuck.Views {
	/// <summary>
	/// Keeps the designer's tuck button in step with the tuck availability and state; the
	/// designer's mediator turns a press into a toggle request.
	/// </summary>
	public class ToggleTuckButtonMediator : DataContextMediator<DesignerView, DesignerContext> {
		[Inject]
		public TuckAvailabilityChangedSignal TuckAvailabilityChangedSignal { get; set; }

		[Inject]
		public TuckModel TuckModel { get; set; }

		[Inject]
		public TuckStateChangedSignal TuckStateChangedSignal { get; set; }

		protected override void RegisterContext(DesignerContext context) {
			base.RegisterContext(context);

			// Seeded from the model, because the signals only report later changes.
			context.ToggleTuckButton.IsAvailable = this.TuckModel.IsAvailable;
			context.ToggleTuckButton.IsTuckEnabled = this.TuckModel.IsTuckEnabled;
			this.TuckAvailabilityChangedSignal.AddListener(this.OnTuckAvailabilityChanged);
			this.TuckStateChangedSignal.AddListener(this.OnTuckStateChanged);
		}

		protected override void UnregisterContext(DesignerContext context) {
			base.UnregisterContext(context);

			this.TuckAvailabilityChangedSignal.RemoveListener(this.OnTuckAvailabilityChanged);
			this.TuckStateChangedSignal.RemoveListener(this.OnTuckStateChanged);
		}

		private void OnTuckAvailabilityChanged(bool isAvailable) {
			this.Context.ToggleTuckButton.IsAvailable = isAvailable;
		}

		private void OnTuckStateChanged(bool isTuckEnabled) {
			this.Context.ToggleTuckButton.IsTuckEnabled = isTuckEnabled;
		}
	}
}
