/*
 * Tests contour clipping against cages that CageUtils.FindCage builds from squares whose top edge
 * is marked open. One fact clips a tall rectangle with UVs and checks the kept outline, the cut
 * hole and the interpolated UVs. Another drives ClothingClipper on a GameObject whose
 * LookLayerContext supplies cage and contour through DataBindings. A third intersects two cages.
 */
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.ClothingCombination.Clipping;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.ClothingCombination.Views;
using Belterex.Catalog.Core.Looks.Contexts;
using Belterex.Catalog.Data.Contours;
using Slash.Math.Algebra.Vectors;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	public class ClippingTests {
		private const int Margin = 1000;

		/// <summary>
		/// Square -100..100 shifted by offsetX, open along its top edge; with a hole 30..70 x -20..20.
		/// </summary>
		private static ClothingContour OpenTopSquare(int offsetX, bool withHole) {
			var contour = new ClothingContour { Cycles = new List<Cycle>() };
			contour.Cycles.Add(new Cycle {
				Points = Points((-100 + offsetX, -100), (100 + offsetX, -100), (100 + offsetX, 100), (-100 + offsetX, 100)),
				OpenPaths = new List<ClothingContourPath> { new ClothingContourPath { StartContourIndex = 2, EndContourIndex = 3 } }
			});
			if (withHole) {
				// The hole is not shifted by offsetX. With offset 100 it therefore still sits at
				// 30..70, inside the shifted square 0..200.
				contour.Cycles.Add(new Cycle { Points = Points((30, -20), (30, 20), (70, 20), (70, -20)), IsHole = true });
			}
			return contour;
		}

		private static List<ContourPoint> Points(params (int X, int Y)[] points) {
			return points.Select(p => new ContourPoint(p.X, p.Y)).ToList();
		}

		[Fact]
		public void ClippingKeepsCageAreaCutsHoleAndInterpolatesUVs() {
			var cage = CageUtils.FindCage(OpenTopSquare(0, true), Margin);
			var uvs = new[] { new Vector2F(0, 0), new Vector2F(1, 0), new Vector2F(1, 1), new Vector2F(0, 1) };
			var points = Points((-80, -200), (80, -200), (80, 300), (-80, 300));
			var tall = new ClothingContour { Cycles = new List<Cycle> { new Cycle { Points = points.Select((p, i) => new ContourPoint(p) { UV = uvs[i] }).ToList() } } };

			var clipped = ContourClippingUtils.ComputeClipping(tall, cage);

			var outer = Assert.Single(clipped.Cycles, c => !c.IsHole);
			var hole = Assert.Single(clipped.Cycles, c => c.IsHole);
			var byPosition = outer.Points.ToDictionary(p => p.Vertex, p => p.UV);
			Assert.Equal(new[] { new Vector2I(-80, -100), new Vector2I(80, -100), new Vector2I(80, 300), new Vector2I(-80, 300) }.OrderBy(v => v.X).ThenBy(v => v.Y),
				byPosition.Keys.OrderBy(v => v.X).ThenBy(v => v.Y));
			// The bottom is cut at the square's edge y = -100, one fifth of the way up the
			// original height: (-100 - -200) / (300 - -200) = 0.2, so v becomes 0.2. The top stays
			// at 300 because the open top edge puts no limit on the cage there.
			Assert.Equal(new Vector2F(0, 0.2f), byPosition[new Vector2I(-80, -100)]);
			Assert.Equal(new Vector2F(1, 0.2f), byPosition[new Vector2I(80, -100)]);
			Assert.Equal(new Vector2F(1, 1), byPosition[new Vector2I(80, 300)]);
			Assert.Equal(4, hole.Points.Count);
			Assert.All(hole.Points, p => Assert.InRange(p.X, 30, 70));
		}

		[Fact]
		public void ClipperGoesBackToTheUnclippedContourWhenDisabled() {
			var contour = OpenTopSquare(0, false);
			var layer = new GameObject("Layer");
			layer.SetActive(false);
			layer.AddComponent<ContextHolder>().Context = new LookLayerContext(null, 0) { Cage = CageUtils.FindCage(OpenTopSquare(100, true), Margin), Contour = contour };
			var clipper = layer.AddComponent<ClothingClipper>();
			clipper.Cage = new DataBinding { Path = "Cage" };
			clipper.Contour = new DataBinding { Path = "Contour" };
			int changes = 0;
			clipper.ValueChanged += () => changes++;
			layer.SetActive(true);
			// The contour spans x -100..100, but the cage from the square shifted by 100 starts at
			// x 0. The clipped value must therefore be a different object.
			Assert.NotSame(contour, clipper.Value);

			clipper.enabled = false;

			Assert.Same(contour, clipper.Value);
			// Two change events are expected: one for the clipped value on activation and one for
			// the restored contour on disable.
			Assert.Equal(2, changes);
		}

		[Fact]
		public void IntersectedCagesKeepCommonAreaAndHole() {
			var cage = CageUtils.IntersectCages(CageUtils.FindCage(OpenTopSquare(0, true), Margin), CageUtils.FindCage(OpenTopSquare(100, false), Margin));

			var outer = Assert.Single(cage.Cycles);
			var hole = Assert.Single(cage.Holes);
			// The expected corners show each cage as its square joined to a band above the open
			// top edge, spanning -Margin..Margin in x and 100..Margin in y. The common area is
			// that band plus the overlap at x 0..100, y -100..100.
			Assert.Equal(new[] { (-Margin, 100), (-Margin, Margin), (0, -100), (0, 100), (100, -100), (100, 100), (Margin, 100), (Margin, Margin) },
				outer.Vertices.Select(p => (p.X, p.Y)).OrderBy(p => p));
			Assert.Equal(new[] { (30, -20), (30, 20), (70, -20), (70, 20) }, hole.Vertices.Select(p => (p.X, p.Y)).OrderBy(p => p));
		}
	}
}
