// Stand-in for the outside tessellation library LibTessDotNet (not in this repository): a tessellator
// of flat contours in the XY plane, handed on to NetTopologySuite. The contours are noded where they
// cross, the faces they enclose are kept by the even-odd rule and each is triangulated. Output vertices
// are the input vertices (with their Data); a vertex made where two contour edges cross gets its Data
// from the combine callback.
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;
using NetTopologySuite.Triangulate.Polygon;

namespace LibTessDotNet {
	public struct Vec3 {
		public float X;
		public float Y;
		public float Z;
	}

	public struct ContourVertex {
		public Vec3 Position;
		public object Data;
	}

	public enum WindingRule {
		EvenOdd
	}

	public enum ElementType {
		Polygons
	}

	/// <summary>
	/// Gives the Data of a new vertex at position from the Data of input vertices, blended by weights
	/// (same length as data, summing to 1).
	/// </summary>
	public delegate object CombineCallback(Vec3 position, object[] data, float[] weights);

	public class Tess {
		/// <summary>
		/// Contours are taken in the XY plane whatever the normal.
		/// </summary>
		public Vec3 Normal { get; set; }

		/// <summary>
		/// Accepted; changes nothing here.
		/// </summary>
		public bool UsePooling { get; set; }

		/// <summary>
		/// Triangle vertex indices into Vertices, three per triangle, each triangle counter-clockwise
		/// in the XY plane (Y up); null when Tessellate produced no triangle.
		/// </summary>
		public int[] Elements { get; private set; }

		/// <summary>
		/// The vertices used by the triangles; null when Tessellate produced no triangle.
		/// </summary>
		public ContourVertex[] Vertices { get; private set; }

		public void AddContour(ContourVertex[] vertices) {
			var contour = new List<ContourVertex>();
			foreach (ContourVertex vertex in vertices) {
				if (contour.Count == 0 || !SamePosition(contour[contour.Count - 1], vertex)) {
					contour.Add(vertex);
				}
			}
			while (contour.Count > 1 && SamePosition(contour[0], contour[contour.Count - 1])) {
				contour.RemoveAt(contour.Count - 1);
			}
			if (contour.Count >= 3) {
				this.contours.Add(contour);
			}
		}

		/// <summary>
		/// Tessellates the contours added since the last call, which are then dropped. Only even-odd
		/// triangles (polygon size 3) are supported.
		/// </summary>
		public void Tessellate(WindingRule windingRule, ElementType elementType, int polySize, CombineCallback combineCallback) {
			if (polySize != 3) {
				throw new NotSupportedException("Only triangles are supported");
			}
			this.Elements = null;
			this.Vertices = null;
			List<List<ContourVertex>> input = this.contours.ToList();
			this.contours.Clear();
			if (input.Count == 0) {
				return;
			}

			var factory = new GeometryFactory();
			LineString[] lines = input
				.Select(contour => factory.CreateLineString(contour.Append(contour[0]).Select(ToCoordinate).ToArray()))
				.ToArray();
			// The union nodes the contours where they cross; the polygonizer makes the faces between.
			Geometry noded = factory.CreateMultiLineString(lines).Union();
			var polygonizer = new Polygonizer();
			polygonizer.Add(noded);

			var edges = new List<(ContourVertex A, ContourVertex B)>();
			foreach (List<ContourVertex> contour in input) {
				for (int i = 0; i < contour.Count; i++) {
					edges.Add((contour[i], contour[(i + 1) % contour.Count]));
				}
			}
			var known = new Dictionary<(double, double), ContourVertex>();
			foreach (List<ContourVertex> contour in input) {
				foreach (ContourVertex vertex in contour) {
					known.TryAdd((vertex.Position.X, vertex.Position.Y), vertex);
				}
			}

			var vertices = new List<ContourVertex>();
			var indices = new Dictionary<(double, double), int>();
			var elements = new List<int>();
			foreach (Geometry face in polygonizer.GetPolygons()) {
				if (!IsInsideEvenOdd(face.InteriorPoint.Coordinate, edges)) {
					continue;
				}
				Geometry triangles = ConstrainedDelaunayTriangulator.Triangulate(face);
				for (int t = 0; t < triangles.NumGeometries; t++) {
					Coordinate[] corners = triangles.GetGeometryN(t).Coordinates;
					if (Orientation.IsCCW(corners) == false) {
						corners = new[] { corners[0], corners[2], corners[1] };
					}
					for (int c = 0; c < 3; c++) {
						var key = (corners[c].X, corners[c].Y);
						if (!indices.TryGetValue(key, out int index)) {
							if (!known.TryGetValue(key, out ContourVertex vertex)) {
								vertex = Combine(corners[c], edges, combineCallback);
							}
							index = vertices.Count;
							vertices.Add(vertex);
							indices.Add(key, index);
						}
						elements.Add(index);
					}
				}
			}
			if (elements.Count > 0) {
				this.Elements = elements.ToArray();
				this.Vertices = vertices.ToArray();
			}
		}

		private static bool SamePosition(ContourVertex a, ContourVertex b) {
			return a.Position.X == b.Position.X && a.Position.Y == b.Position.Y;
		}

		private static Coordinate ToCoordinate(ContourVertex vertex) {
			return new Coordinate(vertex.Position.X, vertex.Position.Y);
		}

		private static bool IsInsideEvenOdd(Coordinate point, List<(ContourVertex A, ContourVertex B)> edges) {
			var counter = new RayCrossingCounter(point);
			foreach (var edge in edges) {
				counter.CountSegment(ToCoordinate(edge.B), ToCoordinate(edge.A));
			}
			return counter.Count % 2 == 1;
		}

		/// <summary>
		/// A new vertex lies where two contour edges cross. It is blended along the nearest edge, and
		/// the ends of the second nearest edge follow with weight 0: data and weights are
		/// [a0, a1, b0, b1] and [1 - t, t, 0, 0].
		/// </summary>
		private static ContourVertex Combine(Coordinate point, List<(ContourVertex A, ContourVertex B)> edges,
			CombineCallback combineCallback) {
			var nearest = edges
				.Select(edge => (Edge: edge, Segment: new LineSegment(ToCoordinate(edge.A), ToCoordinate(edge.B))))
				.OrderBy(edge => edge.Segment.Distance(point))
				.Take(2)
				.ToList();
			var first = nearest[0];
			var second = nearest.Count > 1 ? nearest[1] : first;
			var t = (float)Math.Clamp(first.Segment.ProjectionFactor(point), 0, 1);
			var position = new Vec3 { X = (float)point.X, Y = (float)point.Y };
			object data = combineCallback?.Invoke(
				position,
				new[] { first.Edge.A.Data, first.Edge.B.Data, second.Edge.A.Data, second.Edge.B.Data },
				new[] { 1 - t, t, 0f, 0f });
			return new ContourVertex { Position = position, Data = data };
		}

		private readonly List<List<ContourVertex>> contours = new List<List<ContourVertex>>();
	}
}
