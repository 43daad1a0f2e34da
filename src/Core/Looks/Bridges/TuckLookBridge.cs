/*
 * Reorders the editing look's layers when tucking is turned on or off. Clothing whose layer index
 * would differ under the new tuck state is removed and then added again through the clothing
 * signals, so the normal add path places it at its new position.
 */
using System.Collections.Generic;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Tuck.Events;
using Belterex.Catalog.Core.Looks.Utils;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Looks.Bridges {
	public class TuckLookBridge : StrangeBridge {
		[Inject]
		public AddClothingSignal AddClothingSignal { get; set; }

		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public RemoveClothingSignal RemoveClothingSignal { get; set; }

		[Inject]
		public TuckStateChangedSignal TuckStateChangedSignal { get; set; }

		protected override void Deinit() {
			this.TuckStateChangedSignal.RemoveListener(this.OnTuckStateChanged);
		}

		protected override void Init() {
			this.TuckStateChangedSignal.AddListener(this.OnTuckStateChanged);
		}

		private void OnTuckStateChanged(bool isTuckEnabled) {
			var look = this.ClothingSelectionService.Look;
			if (look == null) return;

			var clothingsToUpdate = new List<ClothingContext>();
			foreach (var layer in look.Layers) {
				// Compares against each layer's stored index. For example, a layer stored at 2
				// whose clothing reports 3 under the new state is queued for re-adding.
				var newLayerIndex = layer.Clothing.GetClothingLayer(isTuckEnabled);
				if (newLayerIndex != layer.Index) {
					// Layer needs update
					clothingsToUpdate.Add(layer.Clothing);
				}
			}

			// Remove clothes
			foreach (var clothing in clothingsToUpdate) {
				this.RemoveClothingSignal.Dispatch(clothing);
			}
			// Add clothes
			foreach (var clothing in clothingsToUpdate) {
				this.AddClothingSignal.Dispatch(clothing);
			}
		}
	}
}
