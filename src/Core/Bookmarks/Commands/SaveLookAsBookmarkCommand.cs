using System.Linq;
using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Bookmarks.Signals;
using Belterex.Catalog.Core.Thumbnails.Signals;

namespace Belterex.Catalog.Core.Bookmarks.Commands {
	/// <summary>
	/// Saves the clothings of a look, in the look's order, as one bookmark; an outfit gets its
	/// thumbnail made from the look's render texture first, so the bookmark list finds it.
	/// </summary>
	public class SaveLookAsBookmarkCommand : Command {
		[Inject]
		public CreateLookThumbnailSignal CreateLookThumbnailSignal { get; set; }

		[Inject]
		public SaveLookAsBookmarkParams Params { get; set; }

		[Inject]
		public SaveBookmarkSignal SaveBookmarkSignal { get; set; }

		public override void Execute() {
			var look = this.Params.Look;
			if (look == null || look.Clothings.Count == 0) {
				Debug.LogWarning("No look with clothings to bookmark");
				return;
			}

			if (look.Clothings.Count > 1) {
				this.CreateLookThumbnailSignal.Dispatch(look);
			}

			this.SaveBookmarkSignal.Dispatch(new SaveBookmarkParams {
				Bookmark = new BookmarkModel { Clothings = look.Clothings.Select(clothing => clothing.Identifier).ToList() },
				Callback = this.Params.Callback
			});
		}
	}
}
