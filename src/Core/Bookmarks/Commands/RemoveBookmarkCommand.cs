using strange.extensions.command.impl;
using Belterex.Catalog.Core.Bookmarks.Services;
using Belterex.Catalog.Core.Bookmarks.Signals;

namespace Belterex.Catalog.Core.Bookmarks.Commands {
	/// <summary>
	/// Removes the bookmark with the given id; announces the removal and marks the bookmarks
	/// changed only when one was removed.
	/// </summary>
	public class RemoveBookmarkCommand : Command {
		[Inject]
		public int BookmarkId { get; set; }

		[Inject]
		public BookmarkRemovedSignal BookmarkRemovedSignal { get; set; }

		[Inject]
		public BookmarksChangedSignal BookmarksChangedSignal { get; set; }

		[Inject]
		public BookmarksService BookmarksService { get; set; }

		public override void Execute() {
			if (!this.BookmarksService.Bookmarks.RemoveBookmark(this.BookmarkId)) {
				return;
			}

			this.BookmarkRemovedSignal.Dispatch(this.BookmarkId);
			this.BookmarksChangedSignal.Dispatch();
		}
	}
}
