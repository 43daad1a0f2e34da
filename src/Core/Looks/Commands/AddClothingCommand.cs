/*
 * Adds a clothing item to the editing look, creating an empty look when there is none. An item
 * already in the look is ignored. Any item in the same category layer is removed first, so each
 * add replaces the piece in that layer. A saved look is first copied with the current tuck state,
 * and any look replacement is announced before the clothing-added signal.
 */
using System.Linq;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks.Contexts;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Tuck.Models;
using strange.extensions.command.impl;
using UnityEngine;

namespace Belterex.Catalog.Core.Looks.Commands {
	public class AddClothingCommand : Command {
		[Inject]
		public ClothingContext Clothing { get; set; }

		[Inject]
		public ClothingAddedSignal ClothingAddedSignal { get; set; }

		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public RemoveClothingSignal RemoveClothingSignal { get; set; }

		[Inject]
		public TuckModel TuckModel { get; set; }

		public override void Execute() {
			var look = this.ClothingSelectionService.Look;
			if (look == null) {
				// A new look is empty, so the duplicate and same-layer checks are skipped on this
				// path.
				this.ClothingSelectionService.Look = look = new LookContext();
				this.EditingLookChangedSignal.Dispatch(look);
			} else {
				if (look.Clothings.Contains(this.Clothing)) return;
				// A saved look is never changed in place; an unsaved copy becomes the editing look first.
				if (look.IsSaved) {
					this.ClothingSelectionService.Look = look = new LookContext(look.Clothings, this.TuckModel.IsTuckEnabled);
					this.EditingLookChangedSignal.Dispatch(look);
				}

				var clothingToRemove =
						look.Clothings.FirstOrDefault(clothing => clothing.Category.Layer == this.Clothing.Category.Layer);
				if (clothingToRemove != null) {
					this.RemoveClothingSignal.Dispatch(clothingToRemove);
				}
			}

			look.Clothings.Add(this.Clothing);
			this.ClothingAddedSignal.Dispatch(look, this.Clothing);
		}
	}
}
