/*
 * Checks two things. ClothingStretch shifts contour points sideways by eased amounts over height
 * bands within fixed bounds. LookCollisionSolver stretches a top layer and the layer under it
 * until their edges meet at the top layer's hem. Stretch builds a ClothingStretch from tuples of
 * height ratio, amount and side over a 200 by 100 box, and Rectangle builds a one-cycle contour.
 */
using System.Collections.Generic;
using Belterex.Catalog.Core.ClothingCombination.Data;
using Belterex.Catalog.Core.ClothingCombination.Logic;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.ClothingStretch.Contexts;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Belterex.Catalog.Core.ClothingStretch.Utils;
using Belterex.Catalog.Data.Contours;
using Slash.Math.Algebra.Vectors;
using Slash.Math.Geometry.Rectangles;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	public class StretchTests {
		private static readonly RectangleI Bounds = new RectangleI(0, 0, 200, 100);

		private static ClothingStretch Stretch(StretchEaseFunction ease, params (float Height, float Amount, bool Left)[] stretches) {
			var contexts = new List<ClothingStretchContext>();
			foreach (var s in stretches) {
				contexts.Add(new ClothingStretchContext { StretchHeightRatio = s.Height, StretchAmount = s.Amount, LeftSide = s.Left });
			}
			return new ClothingStretch(Bounds, contexts, ease, 0.5f);
		}

		// One stretch of 0.5 at half height on one side: it eases in over the band below (0..0.5) and
		// out over the band above (0.5..1), around the contour's middle x = 100.
		[Theory]
		[InlineData(StretchEaseFunction.Linear, false, 200, 50, 250)]
		[InlineData(StretchEaseFunction.Linear, false, 200, 75, 225)]
		[InlineData(StretchEaseFunction.Linear, false, 200, 10, 210)]
		[InlineData(StretchEaseFunction.InQuad, false, 200, 10, 202)]
		[InlineData(StretchEaseFunction.InOutQuad, false, 200, 10, 204)]
		[InlineData(StretchEaseFunction.Linear, false, 0, 50, 0)]
		[InlineData(StretchEaseFunction.Linear, false, 200, 100, 200)]
		[InlineData(StretchEaseFunction.Linear, true, 0, 50, -50)]
		public void StretchWidensAroundMiddleEasedOverBands(StretchEaseFunction ease, bool left, float x, float y, float expectedX) {
			// At full effect the right edge x 200 moves to 250, and with the left side x 0 moves
			// to -50. Other heights scale that 50 by the eased position in their band. y 75 is
			// half way through the upper band, giving 25. y 10 is t 0.2 in the lower band, giving
			// 10 for Linear, 0.04 of 50 = 2 for InQuad and 0.08 of 50 = 4 for InOutQuad. The top
			// edge y 100 gets nothing.
			var moved = Stretch(ease, (0.5f, 0.5f, left)).Apply(new Vector2F(x, y));

			Assert.Equal(expectedX, moved.X, 3);
			Assert.Equal(y, moved.Y);
		}

		[Fact]
		public void UndoRestoresAStretchedPoint() {
			var stretch = Stretch(StretchEaseFunction.Linear, (0.5f, 0.5f, false));
			var moved = stretch.Apply(new Vector2I(200, 50));

			Assert.Equal(new Vector2I(250, 50), moved);
			// Undo maps the stretched integer point back to where it was.
			Assert.Equal(new Vector2I(200, 50), stretch.Undo(moved));
		}

		[Fact]
		public void LargerStretchWinsAtSameHeight() {
			var stretch = Stretch(StretchEaseFunction.Linear, (0.5f, 0.2f, false), (0.5f, 0.6f, false));

			// At one height only the larger amount applies: 0.6 moves x 200 by 60, not by the 80
			// that adding both amounts would give.
			Assert.Equal(260, stretch.Apply(new Vector2F(200, 50)).X, 3);
		}

		/// <summary>
		/// A top layer (x -100..100, y 0..200) whose hem at y 0 sits inside a wider bottom layer
		/// (x -150..150, y -200..50): the 50 units of overlap on each side are shared by stretchability.
		/// </summary>
		[Theory]
		[InlineData(100, 0, -150)]
		[InlineData(50, 50, -125)]
		[InlineData(0, 0, -125)]
		[InlineData(0, 100, -100)]
		public void SolverClosesOverlapSharedByStretchability(int topStretchability, int bottomStretchability, float expectedLeftX) {
			var top = new ClothingBody {
				Contour = Rectangle(-100, 0, 100, 200),
				Stretchability = topStretchability,
				Transition = new ClothingTransition { TransitionPointLeft = new Vector2I(-100, 0), TransitionPointRight = new Vector2I(100, 0) }
			};
			var bottom = new ClothingBody { Contour = Rectangle(-150, -200, 150, 50), Stretchability = bottomStretchability };

			// Stretchability sets each side's share of the 50 units. 100 against 0 moves the top
			// edge all the way out to -150, and 0 against 100 pulls the bottom edge in to -100.
			// Equal values, including both 0, meet half way at -125.
			var contacts = new List<LookContact>(new LookCollisionSolver().Solve(new[] { top, bottom }));

			Assert.Equal(2, contacts.Count);
			foreach (var contact in contacts) {
				// Left contacts are checked against expectedLeftX and right contacts against its
				// mirror.
				float side = contact.LeftSide ? 1 : -1;
				// When a body's Stretch is null, its contact point is compared unchanged.
				var topPoint = top.Stretch == null ? contact.TopContourPoint.ToVector2F() : top.Stretch.Apply(contact.TopContourPoint.ToVector2F());
				var bottomPoint = bottom.Stretch == null ? contact.BottomContourPoint : bottom.Stretch.Apply(contact.BottomContourPoint);
				// Precision 0 compares the positions as whole units.
				Assert.Equal(expectedLeftX * side, topPoint.X, 0);
				Assert.Equal(expectedLeftX * side, bottomPoint.X, 0);
			}
		}

		private static ClothingContour Rectangle(int xMin, int yMin, int xMax, int yMax) {
			var points = new List<ContourPoint> { new ContourPoint(xMin, yMin), new ContourPoint(xMax, yMin), new ContourPoint(xMax, yMax), new ContourPoint(xMin, yMax) };
			return new ClothingContour { Cycles = new List<Cycle> { new Cycle { Points = points } } };
		}
	}
}
