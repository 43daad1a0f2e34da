/*
 * Runs for each SetOutfitMenuVisibilitySignal dispatch, with the requested visibility injected as
 * IsVisible. It writes OutfitMenuModel.IsVisible and then announces the new value through
 * OutfitMenuVisibilityChangedSignal. When the model already holds the requested value it returns
 * early, so a repeated request raises no change.
 */
using Belterex.Catalog.Calsaza.OutfitMenu.Models;
using Belterex.Catalog.Calsaza.OutfitMenu.Signals;
using strange.extensions.command.impl;

namespace Belterex.Catalog.Calsaza.OutfitMenu.Commands {

	public class SetOutfitMenuVisibilityCommand : Command {
		#region Properties

		[Inject]
		public bool IsVisible { get; set; }

		[Inject]
		public OutfitMenuModel OutfitMenuModel { get; set; }
		
		[Inject]
		public OutfitMenuVisibilityChangedSignal OutfitMenuVisibilityChangedSignal { get; set; }

		#endregion


		#region Methods

		public override void Execute() {
			if (OutfitMenuModel.IsVisible == IsVisible) {
				return;
			}

			OutfitMenuModel.IsVisible = IsVisible;
			OutfitMenuVisibilityChangedSignal.Dispatch(IsVisible);
		}
		#endregion
	}
}
