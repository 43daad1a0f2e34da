/*
 * Shares the editing look through the designer's share button with one watermark configured. It
 * checks that the result is a PNG in the run's persistent data folder, 1024 pixels wide, with the
 * watermark painted at a known place.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belterex.Catalog.Calsaza.Designer.Views;
using Belterex.Catalog.Core.Sharing.Commands;
using Belterex.Catalog.Core.Sharing.Models;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class SharingTests {
		[Fact]
		public void SharingTheEditingLookHandsAWatermarkedPngToTheShare() {
			using (var run = new ProgramRun()) {
				DesignerContext designer = DesignerTests.OpenDesigner(run);
				// A 4×2 all-red texture placed at 100, 50; the pixel checks below expect red at
				// 98,49 and 101,50 but black at 102,50 and 98,51.
				var watermark = new Texture2D(4, 2);
				watermark.SetPixels(Enumerable.Repeat(Color.red, 8).ToArray());
				run.Root.Context.injectionBinder.GetInstance<ShareEditingLookCommand.ShareEditingLookSettings>().Watermarks =
						new List<Watermark> { new Watermark { Texture = watermark, Position = new Vector2(100, 50) } };
				// NativeShare.History is counted first because it may already hold shares from
				// earlier runs.
				int shares = NativeShare.History.Count;

				designer.ShareButton.DoShareLook();
				Assert.Equal(shares + 1, NativeShare.History.Count);
				string file = Assert.Single(NativeShare.History.Last().Files);
				Assert.Equal(run.PersistentDataPath, Path.GetDirectoryName(file));
				var picture = new Texture2D(1, 1);
				Assert.True(picture.LoadImage(File.ReadAllBytes(file)));
				Assert.Equal(1024, picture.width);
				Assert.Equal(Color.red, picture.GetPixel(98, 49));
				Assert.Equal(Color.red, picture.GetPixel(101, 50));
				Assert.Equal(Color.black, picture.GetPixel(102, 50));
				Assert.Equal(Color.black, picture.GetPixel(98, 51));
				Assert.Empty(run.Errors);
			}
		}
	}
}
