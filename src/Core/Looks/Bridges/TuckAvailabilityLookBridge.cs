/*
 * Recomputes whether tucking is possible and broadcasts the result whenever the editing look
 * changes or clothing is added to or removed from a look. Each handler ignores its arguments and
 * reads the editing look from the selection service. The result therefore reflects that look
 * rather than the look passed with the signal.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Tuck.Utils;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Tuck.Commands;

namespace Belterex.Catalog.Core.Looks.Bridges {
	public class TuckAvailabilityLookBridge : StrangeBridge {
		[Inject]
		public ClothingAddedSignal ClothingAddedSignal { get; set; }

		[Inject]
		public ClothingRemovedSignal ClothingRemovedSignal { get; set; }
		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public SetTuckAvailabilitySignal SetTuckAvailabilitySignal { get; set; }

		protected override void Deinit() {
			this.EditingLookChangedSignal.RemoveListener(this.OnEditingLookChanged);
			this.ClothingAddedSignal.RemoveListener(this.OnClothingAdded);
			this.ClothingRemovedSignal.RemoveListener(this.OnClothingRemoved);
		}

		protected override void Init() {
			this.EditingLookChangedSignal.AddListener(this.OnEditingLookChanged);
			this.ClothingAddedSignal.AddListener(this.OnClothingAdded);
			this.ClothingRemovedSignal.AddListener(this.OnClothingRemoved);
		}

		private void OnClothingAdded(LookContext look, ClothingContext clothing) {
			this.UpdateTuckAvailability();
		}

		private void OnClothingRemoved(LookContext look, ClothingContext clothing) {
			this.UpdateTuckAvailability();
		}

		private void OnEditingLookChanged(LookContext look) {
			this.UpdateTuckAvailability();
		}

		private void UpdateTuckAvailability() {
			// The look can be null when nothing is being edited. It is passed to the check as it
			// is, and the check's result is dispatched either way.
			var look = this.ClothingSelectionService.Look;
			var isTuckAvailable = TuckUtils.CheckTuckAvailabilityForLook(look);
			this.SetTuckAvailabilitySignal.Dispatch(isTuckAvailable);
		}
	}
}
