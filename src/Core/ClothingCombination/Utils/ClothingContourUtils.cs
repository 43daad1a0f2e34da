/*
 * Builds clothing contours from mesh edges and texture pixels and converts between texture, puppet
 * and world coordinates. ComputeContourData reduces mesh edges to boundary edges via
 * FindBoundaryEdges and chains them into cycles of vertex indices. ComputeContour then turns each
 * index into an integer puppet point with a half-pixel offset, computes its UV, and marks the
 * cycle as a hole by its winding. World and puppet values differ by the factor PixelsPerUnit, a
 * mutable static field, so changing it shifts every conversion here and the gizmo scale.
 */
using System;
using Slash.Math.Algebra.Vectors;
using Belterex.Catalog.Data.Contours;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Belterex.Catalog.Core.ClothingCombination.Utils {

	public static class ClothingContourUtils {

		#region Constants

		public const int MaxPuppetPointValue = 32766;

		#endregion


		#region Fields

		public static int PixelsPerUnit = 10000;

		#endregion


		#region Public Methods

		public static ClothingContour ComputeContour(ClothingContourData contourData) {
			// Uses a zero anchor and a unit scale, which with the default PixelsPerUnit gives 10
			// puppet units per texture pixel.
			return ComputeContour(Vector2F.Zero, Vector2F.One, contourData);
		}

		public static ClothingContour ComputeContour(Vector2F anchorWorld,
			Vector2F textureToWorldScale, ClothingContourData contourData) {
			List<Vector2I> texturePoints = contourData.Points;
			Vector2I textureSize = contourData.TextureSize;
			if (textureSize.IsZero) {
				throw new ArgumentException("No texture size is set for contour data", "contourData");
			}

			// Convert texture scale to puppet scale
			Vector2F textureToPuppetScale = ConvertWorldToPuppetScale(textureToWorldScale);

			// Convert anchorWorld position from world scale to puppet scale
			Vector2F anchorPuppet = ConvertWorldOffsetToPuppetOffset(anchorWorld);

			ClothingContour clothingContour = new ClothingContour {
				Cycles = new List<Cycle>(),
				AnchorPuppet = anchorPuppet,
				TextureToPuppetScale = textureToPuppetScale,
				TextureSize = textureSize
			};

			foreach (CycleData cycleData in contourData.Cycles) {
				List<ContourPoint> cyclePoints = new List<ContourPoint>();
				List<int> vertexIndices = cycleData.VertexIndices;
				for (int textureVertexIndex = 0; textureVertexIndex < vertexIndices.Count;
					textureVertexIndex++) {
					int textureVertexArrayIndex = vertexIndices[textureVertexIndex];
					// Indices outside texturePoints are skipped, so a cycle can end up with fewer
					// points than indices.
					if (textureVertexArrayIndex < 0 || textureVertexArrayIndex >= texturePoints.Count) {
						continue;
					}

					Vector2I neighborVertex1 =
						texturePoints[
							vertexIndices[
								(textureVertexIndex - 1 + vertexIndices.Count) % vertexIndices.Count]];
					Vector2I textureVertex = texturePoints[textureVertexArrayIndex];
					Vector2I neighborVertex2 =
						texturePoints[vertexIndices[(textureVertexIndex + 1) % vertexIndices.Count]];
					// The half-pixel offset is chosen from the previous and next neighbours. X
					// gets -0.5 when the previous neighbour's Y is at least the next's, else +0.5.
					// Y gets +0.5 when the previous X is at least the next's, else -0.5. For
					// example, previous (4,2) and next (6,2) give (-0.5, -0.5).
					float pixelOffsetX = neighborVertex1.Y >= neighborVertex2.Y ? -1 / 2.0f : 1 / 2.0f;
					float pixelOffsetY = neighborVertex1.X >= neighborVertex2.X ? 1 / 2.0f : -1 / 2.0f;
					Vector2F pixelOffset = new Vector2F(pixelOffsetX, pixelOffsetY);
					Vector2I puppetVertex = ConvertTexturePointToPuppetPoint(textureVertex, textureSize,
						anchorPuppet, textureToPuppetScale, pixelOffset);
					ContourPoint vertex = new ContourPoint(puppetVertex) {
						// Compute UVs
						UV = ComputeUVPuppet(puppetVertex, anchorPuppet, textureToPuppetScale, textureSize)
					};
					cyclePoints.Add(vertex);
				}

				// IsHole is true when the puppet points wind clockwise by ClipperPolygonUtils'
				// signed sum. OpenPaths is passed through unchanged from the data.
				clothingContour.Cycles.Add(new Cycle {
					Points = cyclePoints,
					OpenPaths = cycleData.OpenPaths,
					IsHole = ClipperPolygonUtils.IsPolygonClockwise(cyclePoints)
				});
			}

			return clothingContour;
		}

		public static ClothingContourData ComputeContourData(IEnumerable<Edge> edges,
			List<Vector2I> texturePoints, Vector2I textureSize) {
			List<Edge> edgesLeft = FindBoundaryEdges(edges);

			// In extreme cases, there might as well not remain any boundaries at all.
			if (edgesLeft.Count == 0) {
				return null;
			}

			List<List<Edge>> cyclesBoundaryEdges = new List<List<Edge>>();
			List<Edge> currentCycle = null;
			int startVertexArrayIndex = 0;
			int endVertexArrayIndex = 0;
			// Each pass either starts a cycle with the first remaining edge or appends the first
			// remaining edge that touches the current end vertex. The edge is flipped when its
			// V2Index matches, which keeps the chain head-to-tail. For example, with (0,1), (2,1),
			// (2,0), the edge (2,1) becomes (1,2), and (2,0) returns to vertex 0, closing the
			// cycle.
			while (edgesLeft.Count > 0) {
				if (currentCycle == null) {
					// Start new cycle
					// Take first edge
					currentCycle = new List<Edge> { edgesLeft[0] };
					edgesLeft.RemoveAt(0);
					startVertexArrayIndex = currentCycle[0].V1Index;
					endVertexArrayIndex = currentCycle[0].V2Index;
				} else {
					// Search for next edge in cycle
					int nextEdgeIndex = -1;
					for (int neighborEdgeIndex = 0; neighborEdgeIndex < edgesLeft.Count;
						neighborEdgeIndex++) {
						Edge neighborEdge = edgesLeft[neighborEdgeIndex];
						if (endVertexArrayIndex != neighborEdge.V1Index &&
							endVertexArrayIndex != neighborEdge.V2Index) {
							continue;
						}

						if (endVertexArrayIndex == neighborEdge.V2Index) {
							// Reverse edge in cycle
							int swap = neighborEdge.V1Index;
							neighborEdge.V1Index = neighborEdge.V2Index;
							neighborEdge.V2Index = swap;
							// Stores the flipped edge back so the oriented copy is the one removed
							// and appended.
							edgesLeft[neighborEdgeIndex] = neighborEdge;
						}

						nextEdgeIndex = neighborEdgeIndex;
						break;
					}

					if (nextEdgeIndex >= 0) {
						Edge nextEdge = edgesLeft[nextEdgeIndex];
						edgesLeft.RemoveAt(nextEdgeIndex);
						currentCycle.Add(nextEdge);
						if (nextEdge.V2Index == startVertexArrayIndex) {
							// Close cycle
							cyclesBoundaryEdges.Add(currentCycle);
							currentCycle = null;
						} else {
							endVertexArrayIndex = nextEdge.V2Index;
						}
					} else {
						// Reached when no remaining edge touches the current end vertex.
						throw new Exception("No edge found to continue cycle");
					}
				}
			}

			// Keeps a cycle that was still open when the edges ran out, such as one made of a
			// single leftover edge.
			if (currentCycle != null) {
				cyclesBoundaryEdges.Add(currentCycle);
			}

			// Each cycle lists the V1Index of its edges in chain order, which gives 0, 1, 2 for
			// the example above.
			return new ClothingContourData {
				Cycles = cyclesBoundaryEdges.Select(cycle => new CycleData {
					VertexIndices = cycle.Select(edge => edge.V1Index).ToList()
				}).ToList(),
				Points = texturePoints,
				TextureSize = textureSize
			};
		}

		/// <summary>
		/// Converts the world anchor and scale to puppet units the same way ComputeContour does
		/// before delegating.
		/// </summary>
		public static Vector2F ComputeUV(Vector2I vertex, Vector2F anchorWorld,
			Vector2F textureToWorldScale, Vector2I textureSize) {
			// Convert texture scale to puppet scale
			Vector2F textureToPuppetScale = ConvertWorldToPuppetScale(textureToWorldScale);

			// Convert anchorWorld position from world scale to puppet scale
			Vector2F anchorPuppet = ConvertWorldOffsetToPuppetOffset(anchorWorld);

			return ComputeUVPuppet(vertex, anchorPuppet, textureToPuppetScale, textureSize);
		}

		/// <summary>
		/// Maps the puppet point back to texture pixels and divides by the texture size, so pixel
		/// 25 of 100 gives 0.25.
		/// </summary>
		public static Vector2F ComputeUVPuppet(Vector2I vertex, Vector2F anchorPuppet,
			Vector2F textureToPuppetScale, Vector2I textureSize) {
			Vector2I texturePoint =
				ConvertPuppetPointToTexturePoint(vertex, anchorPuppet, textureToPuppetScale, textureSize);
			return new Vector2F(texturePoint.X * 1.0f / textureSize.X,
				texturePoint.Y * 1.0f / textureSize.Y);
		}

		public static Vector2F ConvertPuppetOffsetToWorldOffset(Vector2F offset) {
			return offset / PixelsPerUnit;
		}

		public static float ConvertPuppetToWorldDistance(float distance) {
			return distance / PixelsPerUnit;
		}

		/// <summary>
		/// Converts a texture point (0..textureSize) to a puppet clipper point
		/// </summary>
		public static Vector2I ConvertTexturePointToPuppetPoint(Vector2I texturePoint,
			Vector2I textureSize, Vector2F anchorWorld, Vector2F textureToWorldScale) {
			// Convert texture scale to puppet scale
			Vector2F textureToPuppetScale = ConvertWorldToPuppetScale(textureToWorldScale);

			// Convert anchorWorld position from world scale to puppet scale
			Vector2F anchorPuppet = ConvertWorldOffsetToPuppetOffset(anchorWorld);
			// The public overload applies no half-pixel offset.
			return ConvertTexturePointToPuppetPoint(texturePoint, textureSize, anchorPuppet,
				textureToPuppetScale, Vector2F.Zero);
		}

		public static Vector2F ConvertWorldOffsetToPuppetOffset(Vector2F offset) {
			return offset * PixelsPerUnit;
		}

		public static int ConvertWorldToPuppetDistance(float distance) {
			return Mathf.RoundToInt(distance * PixelsPerUnit);
		}

		/// <summary>
		/// The result is PixelsPerUnit * scale / 1000 per axis, so the default 10000 with scale 1
		/// gives 10. A zero scale makes the intermediate infinite and the result 0.
		/// </summary>
		public static Vector2F ConvertWorldToPuppetScale(Vector2F textureToWorldScale) {
			// Convert world scale to puppet scale
			var puppetScale = new Vector2F(1000 / textureToWorldScale.X,
				1000 / textureToWorldScale.Y);
			return new Vector2F((PixelsPerUnit * 1.0f) / puppetScale.X,
				(PixelsPerUnit * 1.0f) / puppetScale.Y);
		}

		/// <summary>
		/// Removes edges in pairs that match in either orientation, so an edge shared by two faces
		/// (for example 1-2 and 2-1) disappears and only edges used once remain. An edge occurring
		/// three times leaves one copy. Runs in quadratic time.
		/// </summary>
		public static List<Edge> FindBoundaryEdges(IEnumerable<Edge> aEdges) {
			List<Edge> edgesLeft = new List<Edge>(aEdges);

			// Remove duplicates
			// We need to reverse for loops because we're removing items during the iteration process.
			// Removing items would exceed the bounds of the collection and throw an exception.
			for (int edgeIndex1 = edgesLeft.Count - 1; edgeIndex1 > 0; edgeIndex1--) {
				for (int edgeIndex2 = edgeIndex1 - 1; edgeIndex2 >= 0; edgeIndex2--) {
					if (edgesLeft[edgeIndex1].V1Index != edgesLeft[edgeIndex2].V2Index ||
						edgesLeft[edgeIndex1].V2Index != edgesLeft[edgeIndex2].V1Index) {
						if (edgesLeft[edgeIndex1].V1Index != edgesLeft[edgeIndex2].V1Index ||
							edgesLeft[edgeIndex1].V2Index != edgesLeft[edgeIndex2].V2Index) {
							continue;
						}
					}

					// Removing the higher index first keeps edgeIndex2 valid. The extra decrement
					// plus the loop's own lands on the next unchecked element, whether or not
					// edgeIndex2 was directly below.
					edgesLeft.RemoveAt(edgeIndex1);
					edgesLeft.RemoveAt(edgeIndex2);
					edgeIndex1--;
					break;
				}
			}

			return edgesLeft;
		}

		/// <summary>
		/// Lazily yields vertices by index, wrapping with modulo, so index 5 of 4 vertices yields
		/// vertex 1. An empty vertex list makes the modulo throw DivideByZeroException.
		/// </summary>
		public static IEnumerable<T> GetVertices<T>(List<T> meshVertices, IEnumerable<int> indices) {
			foreach (int vertexIndex in indices) {
				yield return meshVertices[vertexIndex % meshVertices.Count];
			}
		}

		public static bool IsHole(CycleData cycleData, List<Vector2I> meshVertices) {
			return ClipperPolygonUtils.IsPolygonClockwise(cycleData.GetVertices(meshVertices).ToList());
		}

		/// <summary>
		/// Reverses vertexIndices in place unless the winding sum is positive, so a degenerate
		/// cycle whose sum is 0 gets reversed as well.
		/// </summary>
		public static void MakeCycleClockwise(List<int> vertexIndices,
			IList<Vector2F> vertices) {
			if (!ClipperPolygonUtils.IsPolygonClockwise(
				vertexIndices.Select(vertexIndex => vertices[vertexIndex]).ToList())) {
				vertexIndices.Reverse();
			}
		}

		#endregion


		#region Private Methods

		private static Vector2I ConvertPuppetPointToTexturePoint(Vector2I puppetPoint,
			Vector2F anchorPuppet, Vector2F textureToPuppetScale, Vector2I textureSize) {
			// Removes the anchor and scale, then adds half the texture size as the centre (50 for
			// size 100), and rounds.
			Vector2F offset = puppetPoint.ToVector2F() - anchorPuppet;
			Vector2F coordinate = new Vector2F(offset.X / textureToPuppetScale.X,
				offset.Y / textureToPuppetScale.Y);
			Vector2F textureCenter = new Vector2F(textureSize.X, textureSize.Y) / 2.0f;
			return (coordinate + textureCenter).RoundToVector2I();
		}

		private static Vector2I ConvertTexturePointToPuppetPoint(Vector2I texturePoint,
			Vector2I textureSize, Vector2F anchorPuppet, Vector2F textureToPuppetScale,
			Vector2F pixelOffset) {
			// Centres on (size - 1) / 2, which is 49.5 for size 100. Pixel 0 therefore gets offset
			// -49.5 before the half-pixel shift, the scale and the anchor are applied and the
			// result is rounded.
			Vector2F textureCenter = new Vector2F(textureSize.X - 1, textureSize.Y - 1) / 2.0f;
			Vector2F offset = texturePoint.ToVector2F() - textureCenter;
			Vector2F puppetPointScaled = new Vector2F((offset.X + pixelOffset.X) * textureToPuppetScale.X,
				(offset.Y + pixelOffset.Y) * textureToPuppetScale.Y);
			Vector2F puppetPoint = puppetPointScaled + anchorPuppet;
			return puppetPoint.RoundToVector2I();
		}

		#endregion
	}
}
