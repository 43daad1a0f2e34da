/*
 * Draws clothing contours and point lists as Unity gizmo lines. The contour overload colours each
 * cycle by its index and scales puppet coordinates to world by 1 /
 * ClothingContourUtils.PixelsPerUnit. It draws open paths in red and leaves them unclosed. Every
 * polygon overload converts its points to Vector3 and ends in the Vector3 overload, which maps
 * each point through the optional transform and connects consecutive points.
 */
using System.Collections.Generic;
using System.Linq;
using Slash.Math.Algebra.Vectors;
using Slash.Unity.Common.Math;
using UnityEngine;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Utils {

	public static class ClothingContourGizmos {

		#region Public Methods

		public static void DrawGizmos(this ClothingContour clothingContour, Transform transform) {
			if (clothingContour == null || clothingContour.Cycles == null) {
				return;
			}

			Color[] colors = new[] {
				Color.green, Color.blue, Color.white, Color.yellow, Color.magenta, Color.cyan
			};
			for (int cycleIndex = 0; cycleIndex < clothingContour.Cycles.Count; cycleIndex++) {
				Cycle clippedPuppetMeshBorder = clothingContour.Cycles[cycleIndex];

				// The six colours repeat, so cycle 6 is drawn green like cycle 0.
				Gizmos.color = colors[cycleIndex % colors.Length];
				DrawGizmos(clippedPuppetMeshBorder.Points, 1.0f / ClothingContourUtils.PixelsPerUnit,
					transform);
				if (clippedPuppetMeshBorder.OpenPaths != null) {
					// Draw open paths for debugging
					Gizmos.color = Color.red;
					foreach (ClothingContourPath openPath in clippedPuppetMeshBorder.OpenPaths) {
						DrawGizmos(openPath.GetVertices(clippedPuppetMeshBorder.Points).ToList(),
							1.0f / ClothingContourUtils.PixelsPerUnit, transform, false);
					}
				}
			}
		}

		public static void DrawGizmos(this IEnumerable<ContourPoint> polygon, float scale,
			Transform transform, bool isClosed = true) {
			DrawGizmos(polygon.Select(vertex => vertex.Vertex.ToVector3XY() * scale), transform,
				isClosed);
		}

		public static void DrawGizmos(IEnumerable<Vector2I> polygon, float scale, Transform transform,
			bool isClosed = true) {
			DrawGizmos(polygon.Select(vertex => vertex.ToVector3XY() * scale), transform, isClosed);
		}

		public static void DrawGizmos(IEnumerable<Vector2F> polygon, Transform transform,
			bool isClosed = true) {
			DrawGizmos(polygon.Select(vertex => vertex.ToVector3XY()), transform, isClosed);
		}

		/// <summary>
		/// A null or empty sequence draws nothing, and a single point with isClosed draws a
		/// zero-length closing line onto itself. A null transform uses the points as given.
		/// </summary>
		public static void DrawGizmos(IEnumerable<Vector3> polygon, Transform transform,
			bool isClosed = true) {
			if (polygon == null) {
				return;
			}

			Vector3? firstPoint = null;
			Vector3? prevPoint = null;
			foreach (Vector3 point in polygon) {
				Vector3 transformedPoint = transform != null ? transform.TransformPoint(point) : point;
				if (firstPoint == null) {
					firstPoint = transformedPoint;
				}

				if(prevPoint != null) {
					Gizmos.DrawLine(prevPoint.Value, transformedPoint);
				}

				prevPoint = transformedPoint;
			}

			if (isClosed && prevPoint != null) {
				Gizmos.DrawLine(prevPoint.Value, firstPoint.Value);
			}
		}

		/// <summary>
		/// Draws Count - 1 segments without closing the shape, so the modulo never wraps. A sphere
		/// marks only each segment's start, which leaves the last vertex unmarked, and fewer than
		/// two points draw nothing.
		/// </summary>
		public static void DrawPolyLine(IList<Vector2F> polyLine, Transform transform,
			float vertexPointRadius) {
			for (int verticeIndex = 0; verticeIndex < polyLine.Count - 1; verticeIndex++) {
				Vector2 vertex1 = polyLine[verticeIndex].ToVector2();
				Vector2 vertex2 = polyLine[(verticeIndex + 1) % polyLine.Count].ToVector2();

				if (transform != null) {
					vertex1 = transform.TransformPoint(vertex1);
					vertex2 = transform.TransformPoint(vertex2);
				}

				Gizmos.DrawLine(vertex1, vertex2);
				if (vertexPointRadius > 0) {
					Gizmos.DrawSphere(vertex1, vertexPointRadius);
				}
			}
		}

		#endregion
	}
}
