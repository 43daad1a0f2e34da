/*
 * Checks ContourToMeshConversion on square cycles whose UVs are position / 100. One case is a
 * square with a hole, the other is two overlapping squares. Area sums the triangle sizes, so the
 * mesh can be compared with the area the cycles should cover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Data.Contours;
using Slash.Math.Algebra.Vectors;
using UnityEngine;
using Xunit;

namespace Belterex.Catalog.Tests.Core {
	public class TriangulationTests {
		/// <summary>
		/// Square cycle from min to max with UV = position / 100.
		/// </summary>
		private static Cycle Square(int min, int max, bool clockwise = false) {
			var corners = new[] { (min, min), (max, min), (max, max), (min, max) };
			var points = corners.Select(c => new ContourPoint(c.Item1, c.Item2) { UV = new Vector2F(c.Item1 / 100f, c.Item2 / 100f) }).ToList();
			if (clockwise) {
				points.Reverse();
			}
			return new Cycle { Points = points, IsHole = clockwise };
		}

		/// <summary>
		/// Takes the absolute value of each triangle's cross product, so winding does not change
		/// the sum.
		/// </summary>
		private static float Area(Mesh mesh) {
			var v = mesh.vertices;
			var t = mesh.triangles;
			float area = 0;
			for (int i = 0; i < t.Length; i += 3) {
				area += Math.Abs((v[t[i + 1]].x - v[t[i]].x) * (v[t[i + 2]].y - v[t[i]].y) - (v[t[i + 2]].x - v[t[i]].x) * (v[t[i + 1]].y - v[t[i]].y)) / 2;
			}
			return area;
		}

		[Fact]
		public void ContourWithHoleBecomesScaledMeshWithUVs() {
			var contour = new ClothingContour { Cycles = new List<Cycle> { Square(-100, 100), Square(-20, 20, true) } };

			var mesh = ContourToMeshConversion.Instance.ConvertContourToMesh(contour);

			// The eight vertices are exactly the corners of both squares. The assertions expect
			// positions scaled by 1e-4, so (100,100) becomes (0.01,0.01) and areas shrink by 1e-8.
			Assert.Equal(8, mesh.vertices.Length);
			Assert.Equal((200f * 200 - 40 * 40) * 1e-8f, Area(mesh), 9);
			int corner = Array.FindIndex(mesh.vertices, v => Math.Abs(v.x - 0.01f) < 1e-6f && Math.Abs(v.y - 0.01f) < 1e-6f);
			Assert.Equal(new Vector2(1, 1), mesh.uv[corner]);
		}

		[Fact]
		public void OverlapOfCyclesIsLeftOutAndCrossingsGetBlendedUVs() {
			var contour = new ClothingContour { Cycles = new List<Cycle> { Square(0, 100), Square(50, 150) } };

			var mesh = ContourToMeshConversion.Instance.ConvertContourToMesh(contour);

			// Only the area covered once counts: each square's 10000 less the shared 2500.
			Assert.Equal(2 * (100f * 100 - 50 * 50) * 1e-8f, Area(mesh), 9);
			// The first square's right edge x 100 crosses the second square's bottom edge y 50 at
			// (100,50). Both squares' UVs agree there at (1,0.5).
			int crossing = Array.FindIndex(mesh.vertices, v => Math.Abs(v.x - 0.01f) < 1e-6f && Math.Abs(v.y - 0.005f) < 1e-6f);
			Assert.True(crossing >= 0);
			Assert.Equal(1f, mesh.uv[crossing].x, 5);
			Assert.Equal(0.5f, mesh.uv[crossing].y, 5);
		}
	}
}
