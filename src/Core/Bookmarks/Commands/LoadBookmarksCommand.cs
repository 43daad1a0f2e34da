using System;
using System.IO;
using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Bookmarks.Serialization;
using Belterex.Catalog.Core.Bookmarks.Services;

namespace Belterex.Catalog.Core.Bookmarks.Commands {
	/// <summary>
	/// Reads the bookmarks file from the persistent data folder into the service; a missing or
	/// unreadable file starts an empty list.
	/// </summary>
	public class LoadBookmarksCommand : Command {
		[Inject]
		public BookmarksService BookmarksService { get; set; }

		public override void Execute() {
			var filePath = Path.Combine(Application.persistentDataPath, this.BookmarksService.FilePath);
			if (!File.Exists(filePath)) {
				this.BookmarksService.Bookmarks = new BookmarksModel();
				return;
			}

			try {
				using (var textReader = new StreamReader(filePath)) {
					this.BookmarksService.Bookmarks = BookmarkJsonSerialization.DeserializeFromText(textReader);
				}
			}
			catch (Exception exception) {
				Debug.LogErrorFormat("Could not load bookmarks from '{0}': {1}", filePath, exception);
				this.BookmarksService.Bookmarks = new BookmarksModel();
			}
		}
	}
}
