/*
 * Empties the editing look. With no look, or an empty look, nothing changes. A saved look is
 * replaced by a new empty look rather than altered. An unsaved look has each item removed with its
 * own removal signal, followed by a refresh of the selected clothing.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Core.Looks.Commands {
	public class ClearLookCommand : Command {
		[Inject]
		public ClothingRemovedSignal ClothingRemovedSignal { get; set; }

		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public UpdateSelectedClothingSignal UpdateSelectedClothingSignal { get; set; }

		public override void Execute() {
			var look = this.ClothingSelectionService.Look;
			if (look == null) {
				Debug.Log("No editing look, can't clear it");
				return;
			}

			if (look.Clothings.Count == 0) return;
			// A saved look is never cleared in place; an empty unsaved look becomes the editing look.
			if (look.IsSaved) {
				this.ClothingSelectionService.Look = new LookContext();
				this.EditingLookChangedSignal.Dispatch(this.ClothingSelectionService.Look);
				return;
			}

			// Iterates over a copy because items are removed from look.Clothings inside the loop,
			// so the removals do not change the sequence being walked.
			var clothings = new List<ClothingContext>(look.Clothings);
			foreach (var clothing in clothings) {
				look.Clothings.Remove(clothing);
				this.ClothingRemovedSignal.Dispatch(look, clothing);
			}
			this.UpdateSelectedClothingSignal.Dispatch();
		}
	}
}
