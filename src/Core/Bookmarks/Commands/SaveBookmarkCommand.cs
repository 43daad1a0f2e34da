using strange.extensions.command.impl;
using Belterex.Catalog.Core.Bookmarks.Services;
using Belterex.Catalog.Core.Bookmarks.Signals;

namespace Belterex.Catalog.Core.Bookmarks.Commands {
	/// <summary>
	/// Adds the bookmark (an existing equal one moves to the front instead), announces a new one,
	/// marks the bookmarks changed and reports the bookmark's id.
	/// </summary>
	public class SaveBookmarkCommand : Command {
		[Inject]
		public BookmarkAddedSignal BookmarkAddedSignal { get; set; }

		[Inject]
		public BookmarksChangedSignal BookmarksChangedSignal { get; set; }

		[Inject]
		public BookmarksService BookmarksService { get; set; }

		[Inject]
		public SaveBookmarkParams Params { get; set; }

		public override void Execute() {
			var bookmarks = this.BookmarksService.Bookmarks;
			var count = bookmarks.Bookmarks.Count;
			var bookmarkId = bookmarks.AddBookmark(this.Params.Bookmark);
			if (bookmarks.Bookmarks.Count > count) {
				this.BookmarkAddedSignal.Dispatch(bookmarkId, this.Params.Bookmark);
			}

			this.BookmarksChangedSignal.Dispatch();
			this.Params.Callback?.Invoke(bookmarkId);
		}
	}
}
