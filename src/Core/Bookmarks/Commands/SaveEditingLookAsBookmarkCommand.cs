/*
 * Reads the look currently held by ClothingSelectionService and forwards it through
 * SaveLookAsBookmarkSignal. No Callback is set on the params, so no bookmark id is reported back
 * from this command.
 */
using strange.extensions.command.impl;
using Belterex.Catalog.Core.Bookmarks.Signals;
using Belterex.Catalog.Core.Looks.Services;

namespace Belterex.Catalog.Core.Bookmarks.Commands {
	/// <summary>
	/// Saves the look being edited as a bookmark.
	/// </summary>
	public class SaveEditingLookAsBookmarkCommand : Command {
		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public SaveLookAsBookmarkSignal SaveLookAsBookmarkSignal { get; set; }

		public override void Execute() {
			this.SaveLookAsBookmarkSignal.Dispatch(new SaveLookAsBookmarkParams { Look = this.ClothingSelectionService.Look });
		}
	}
}
