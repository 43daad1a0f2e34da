/*
 * Tests the bookmark model, the look thumbnail cache and bookmark loading. The model facts build
 * bookmarks from lists of clothing ids and check the ids returned, the order of entries and
 * lookup. The thumbnail and loading facts each work in a fresh temp folder and delete it
 * afterwards; the loading fact also sets an environment variable to that folder and clears it in
 * finally.
 */
using System;
using System.IO;
using System.Linq;
using Belterex.Catalog.Core.Bookmarks.Commands;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Bookmarks.Services;
using Belterex.Catalog.Core.Thumbnails.Services;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	public class BookmarksModelTests {
		private static BookmarkModel Bookmark(params string[] clothings) {
			return new BookmarkModel { Clothings = clothings.ToList() };
		}

		[Fact]
		public void DuplicateOutfitKeepsItsIdAndMovesToTheFront() {
			var bookmarks = new BookmarksModel();
			int outfit = bookmarks.AddBookmark(Bookmark("shirt", "jacket"));
			int shirt = bookmarks.AddBookmark(Bookmark("shirt"));

			// Adding an identical clothing list again must return the id from the first add
			// instead of creating a new entry.
			Assert.Equal(outfit, bookmarks.AddBookmark(Bookmark("shirt", "jacket")));
			// The shirt bookmark was added after the outfit, so the outfit coming first shows that
			// the repeated add moved it to the front.
			Assert.Equal(new[] { outfit, shirt }, bookmarks.Bookmarks.Select(pair => pair.Key));
			Assert.NotEqual(outfit, shirt);
		}

		[Fact]
		public void LookMatchesABookmarkInAnyOrder() {
			var bookmarks = new BookmarksModel();
			int outfit = bookmarks.AddBookmark(Bookmark("shirt", "jacket"));

			// Matching ignores order: jacket then shirt finds the bookmark stored as shirt then
			// jacket. A subset of its clothing finds nothing, which is reported as 0.
			Assert.Equal(outfit, bookmarks.FindBookmark(new[] { "jacket", "shirt" }));
			Assert.Equal(0, bookmarks.FindBookmark(new[] { "jacket" }));
			Assert.True(bookmarks.RemoveBookmark(outfit));
			Assert.Equal(0, bookmarks.FindBookmark(new[] { "shirt", "jacket" }));
		}

		[Fact]
		public void OutfitSpriteShowsTheNewestThumbnail() {
			string folder = Path.Combine(Path.GetTempPath(), "calsaza-" + Guid.NewGuid().ToString("N"));
			try {
				var thumbnails = new LookThumbnailService(folder);
				var outfit = new[] { "sprite-shirt", "sprite-jacket" };
				thumbnails.SetThumbnail(outfit, new Texture2D(2, 2));
				Assert.NotNull(thumbnails.GetThumbnailAsSprite(outfit));
				var newest = new Texture2D(4, 4);
				thumbnails.SetThumbnail(outfit, newest);

				// Setting a second texture for the same look must replace the sprite already
				// handed out. Assert.Same checks for this exact texture instance, not an equal
				// one.
				Assert.Same(newest, thumbnails.GetThumbnailAsSprite(outfit).texture);
			}
			finally {
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void BrokenBookmarksFileLoadsAnEmptyList() {
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "calsaza-" + Guid.NewGuid().ToString("N"))).FullName;
			Environment.SetEnvironmentVariable("CALSAZA_PERSISTENT_DATA_PATH", folder);
			try {
				var service = new BookmarksService();
				service.Bookmarks.AddBookmark(Bookmark("shirt"));
				// A bookmark was added first, so an empty result proves the load cleared the
				// model. The JSON breaks off inside an array, and the command is expected to end
				// with an empty list rather than throw.
				File.WriteAllText(Path.Combine(folder, service.FilePath), "{\"1\": [");

				new LoadBookmarksCommand { BookmarksService = service }.Execute();

				Assert.Empty(service.Bookmarks.Bookmarks);
			}
			finally {
				Environment.SetEnvironmentVariable("CALSAZA_PERSISTENT_DATA_PATH", null);
				Directory.Delete(folder, true);
			}
		}
	}
}
