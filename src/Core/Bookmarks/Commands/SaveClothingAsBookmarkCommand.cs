/*
 * Turns one clothing into a one-item bookmark and passes it on through SaveBookmarkSignal, with
 * the caller's callback unchanged.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Bookmarks.Signals;

namespace Belterex.Catalog.Core.Bookmarks.Commands {
	/// <summary>
	/// Saves a single clothing as a bookmark.
	/// </summary>
	public class SaveClothingAsBookmarkCommand : Command {
		[Inject]
		public SaveClothingAsBookmarkParams Params { get; set; }

		[Inject]
		public SaveBookmarkSignal SaveBookmarkSignal { get; set; }

		public override void Execute() {
			// With no clothing nothing is dispatched, so this command does not invoke the
			// callback.
			if (this.Params.Clothing == null) {
				Debug.LogWarning("No clothing to bookmark");
				return;
			}

			// The bookmark stores only the clothing's Identifier.
			this.SaveBookmarkSignal.Dispatch(new SaveBookmarkParams {
				Bookmark = new BookmarkModel { Clothings = new List<string> { this.Params.Clothing.Identifier } },
				Callback = this.Params.Callback
			});
		}
	}
}
