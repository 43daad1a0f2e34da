/*
 * Tests ClothingContourSerialization's text round trip and its error when an open path names a
 * missing cycle. It also covers ClothingContourPath.CutOut, and
 * ClothingContourUtils.ComputeContour turning pixel cycles into puppet-space cycles with UVs and
 * hole flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Data.Contours;
using Slash.Math.Algebra.Vectors;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	public class ContourTests {
		[Fact]
		public void TextRoundTripKeepsPointsCyclesAndOpenPaths() {
			var data = new ClothingContourData {
				Points = new List<Vector2I> { new Vector2I(0, 0), new Vector2I(-3, 4), new Vector2I(10, 10) },
				TextureSize = new Vector2I(8, 16)
			};
			data.Cycles.Add(new CycleData { VertexIndices = new List<int> { 0, 1, 2 } });
			data.Cycles.Add(new CycleData { VertexIndices = new List<int> { 2, 1, 0 } });
			// Only the second cycle gets an open path, so the round trip must also keep the first
			// cycle's open-path list empty.
			data.Cycles[1].OpenPaths.Add(new ClothingContourPath { StartContourIndex = 1, EndContourIndex = 2 });

			var read = ClothingContourSerialization.DeserializeContourData(ClothingContourSerialization.SerializeContourData(data));

			Assert.Equal(data.Points, read.Points);
			Assert.Equal(data.TextureSize, read.TextureSize);
			Assert.Equal(new[] { 0, 1, 2 }, read.Cycles[0].VertexIndices);
			Assert.Equal(new[] { 2, 1, 0 }, read.Cycles[1].VertexIndices);
			Assert.Empty(read.Cycles[0].OpenPaths);
			Assert.Equal(data.Cycles[1].OpenPaths, read.Cycles[1].OpenPaths);
		}

		[Fact]
		public void OpenPathOfMissingCycleThrows() {
			// The text has a single [Contour] section, so ContourIndex = 1 names a cycle that does
			// not exist.
			const string text = "[General]\nPoints = 0,0|1,0|1,1\n[Contour]\nVertices = 0,1,2\n[Open Path]\nContourIndex = 1\n";

			Assert.Throws<ArgumentOutOfRangeException>(() => ClothingContourSerialization.DeserializeContourData(text));
		}

		[Fact]
		public void CuttingOutTheWholeOutlineLeavesNothing() {
			var stretch = new ClothingContourPath { StartContourIndex = 2, EndContourIndex = 5 };

			// A path from index 0 back to 0 on a 10-point outline covers all of it, so nothing of
			// the stretch 2..5 remains.
			Assert.Empty(stretch.CutOut(new ClothingContourPath { StartContourIndex = 0, EndContourIndex = 0 }, 10));
		}

		[Fact]
		public void ComputeContourEnclosesPixelsAndFlagsReversedCycleAsHole() {
			var data = new ClothingContourData {
				Points = new List<Vector2I> {
					new Vector2I(1, 1), new Vector2I(2, 1), new Vector2I(2, 2), new Vector2I(1, 2),
					new Vector2I(0, 0), new Vector2I(3, 0), new Vector2I(3, 3), new Vector2I(0, 3)
				},
				TextureSize = new Vector2I(4, 4)
			};
			data.Cycles.Add(new CycleData { VertexIndices = new List<int> { 0, 1, 2, 3 } });
			// This cycle runs its corners in the opposite rotation to the first one, and it is the
			// one expected to be flagged as a hole.
			data.Cycles.Add(new CycleData { VertexIndices = new List<int> { 7, 6, 5, 4 } });

			// Anchor (0.01, 0.02) world is (100, 200) puppet; scale (2, 1) gives 20 x 10 puppet units a pixel.
			var contour = ClothingContourUtils.ComputeContour(new Vector2F(0.01f, 0.02f), new Vector2F(2, 1), data);

			var outer = contour.Cycles[0];
			Assert.False(outer.IsHole);
			Assert.True(contour.Cycles[1].IsHole);
			// The numbers fit edges that enclose whole pixels around the texture centre 2. In x, 1
			// maps to 100 + (1 - 2) * 20 = 80 and 2 maps to its far edge 3, giving 100 + (3 - 2) *
			// 20 = 120. In y, with 10 units a pixel, the same gives 190 and 210.
			Assert.Equal(new[] { new Vector2I(80, 190), new Vector2I(120, 190), new Vector2I(120, 210), new Vector2I(80, 210) },
				outer.Points.Select(p => p.Vertex));
			// The UVs use the same edges over texture size 4: 1 / 4 = 0.25 at the near corner and
			// 3 / 4 = 0.75 at the far one.
			Assert.Equal(new Vector2F(0.25f, 0.25f), outer.Points[0].UV);
			Assert.Equal(new Vector2F(0.75f, 0.75f), outer.Points[2].UV);
		}

		[Fact]
		public void ComputeContourWithoutTextureSizeThrows() {
			var data = new ClothingContourData { Points = new List<Vector2I> { new Vector2I(1, 1) } };

			// The data sets no TextureSize, and the one-argument overload is expected to reject it
			// with ArgumentException.
			Assert.Throws<ArgumentException>(() => ClothingContourUtils.ComputeContour(data));
		}
	}
}
