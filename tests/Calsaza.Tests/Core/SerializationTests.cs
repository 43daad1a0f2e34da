/*
 * Checks ClothingMetaDataSerialization in three ways: a serialize and deserialize round trip, the
 * rejection of parts that carry contour data, and reading INI-style text through the same
 * deserialize call. The INI case also shows how sections nest. Part sections become parts named by
 * their asset, Contour sections attach to the latest part unless they name one, and Open Path
 * sections attach to the latest contour.
 */
using System;
using System.Collections.Generic;
using Belterex.Catalog.Data;
using Slash.Math.Algebra.Vectors;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	public class SerializationTests {
		[Fact]
		public void JsonRoundTripKeepsMetaData() {
			var metaData = new ClothingMetaData {
				Name = "Shirt",
				Price = 19.5f,
				Color = new Color(10, 20, 30),
				Stretchability = 80,
				Anchors = new ClothingAnchors { PuppetAnchor = new Vector2F(0.5f, 1.25f) },
				Transition = new ClothingTransitionData { StartContourPointIndex = 3, EndContourPointIndex = 7 },
				Parts = new List<ClothingPartMetaData> {
					new ClothingPartMetaData { Name = "front", AssetName = "front.png", Offset = new Vector2F(2, 3) },
					new ClothingPartMetaData { Name = "back", AssetName = "back.png", IsBack = true }
				}
			};

			var read = ClothingMetaDataSerialization.DeserializeMetaData(ClothingMetaDataSerialization.SerializeMetaData(metaData));

			Assert.Equal("Shirt", read.Name);
			Assert.Equal(19.5f, read.Price);
			Assert.Equal(new[] { 10, 20, 30 }, new[] { read.Color.R, read.Color.G, read.Color.B });
			Assert.Equal(80, read.Stretchability);
			Assert.Equal(new Vector2F(0.5f, 1.25f), read.Anchors.PuppetAnchor);
			Assert.Equal(7, read.Transition.EndContourPointIndex);
			Assert.Equal(new[] { "front", "back" }, read.Parts.ConvertAll(p => p.Name));
			Assert.Equal(new Vector2F(2, 3), read.Parts[0].Offset);
			// Scale was never set, so the read part is expected to carry Vector2F.One.
			Assert.Equal(Vector2F.One, read.Parts[0].Scale);
			Assert.True(read.Parts[1].IsBack);
		}

		[Fact]
		public void SerializingPartWithContourDataThrows() {
			var metaData = new ClothingMetaData { Name = "Shirt" };
			metaData.Parts.Add(new ClothingPartMetaData { Name = "front", ContourData = new Belterex.Catalog.Data.Contours.ClothingContourData() });

			// The message names the offending part in quotes.
			var exception = Assert.Throws<ArgumentException>(() => ClothingMetaDataSerialization.SerializeMetaData(metaData));
			Assert.Contains("'front'", exception.Message);
		}

		[Fact]
		public void IniTextIsReadByFallback() {
			const string ini = "[MetaData]\nPrice = 12.5\nColorR = 255\nTransitionPointEndIndex = 4\n"
				+ "[Part]\nAssetName = back.png\nIsBack = true\n"
				+ "[Part]\nAssetName = front.png\nPoints = 0,0|4,0|4,4\nTextureSizeX = 8\nTextureSizeY = 16\n"
				+ "[Contour]\nVertices = 0,1,2\n"
				+ "[Open Path]\nStartIndex = 1\nEndIndex = 2\n"
				+ "[Contour]\nPart = back.png\nVertices = 2,1,0\n";

			var read = ClothingMetaDataSerialization.DeserializeMetaData(ini);

			Assert.Equal(12.5f, read.Price);
			Assert.Equal(new[] { 255, 0, 0 }, new[] { read.Color.R, read.Color.G, read.Color.B });
			// Values the INI leaves out come back as defaults: green and blue 0, stretchability 50
			// and start index 0.
			Assert.Equal(50, read.Stretchability);
			Assert.Equal(0, read.Transition.StartContourPointIndex);
			Assert.Equal(4, read.Transition.EndContourPointIndex);
			// Parts take their AssetName as name and keep their section order.
			Assert.Equal(new[] { "back.png", "front.png" }, read.Parts.ConvertAll(p => p.Name));
			Assert.Equal(Vector2F.One, read.Parts[1].Scale);
			var front = read.Parts[1].ContourData;
			Assert.Equal(new Vector2I(8, 16), front.TextureSize);
			// Points is read as pipe-separated x,y pairs, so the third pair, 4,4, is Points[2].
			Assert.Equal(new Vector2I(4, 4), front.Points[2]);
			Assert.Equal(new[] { 0, 1, 2 }, front.Cycles[0].VertexIndices);
			Assert.Equal(2, front.Cycles[0].OpenPaths[0].EndContourIndex);
			// The last Contour names back.png, so it goes to the first part rather than to the
			// front part that precedes it.
			Assert.Equal(new[] { 2, 1, 0 }, read.Parts[0].ContourData.Cycles[0].VertexIndices);
		}
	}
}
