using strange.extensions.command.impl;
using Belterex.Catalog.Core.Bookmarks.Services;

namespace Belterex.Catalog.Core.Bookmarks.Commands {
	/// <summary>
	/// Writes the current bookmarks to the bookmarks file.
	/// </summary>
	public class SaveBookmarksCommand : Command {
		[Inject]
		public BookmarksService BookmarksService { get; set; }

		public override void Execute() {
			this.BookmarksService.SaveBookmarks();
		}
	}
}
