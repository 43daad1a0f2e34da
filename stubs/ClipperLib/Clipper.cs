// Stand-in for the outside polygon clipper ClipperLib (not in this repository), a copy whose paths are
// lists of the project's own ContourPoint. It hands the clipping to the Clipper2 package; as Clipper2
// knows nothing of ContourPoint, every output point is looked up among the input points by position
// (so it keeps its UV), and every new point (where two edges cross) is given to ZFillFunction with the
// two input edges that cross there.
using System;
using System.Collections.Generic;
using Belterex.Catalog.Data.Contours;
using Clipper2Lib;

namespace ClipperLib {
	public enum ClipType {
		ctIntersection,
		ctDifference
	}

	public enum PolyType {
		ptSubject,
		ptClip
	}

	public enum PolyFillType {
		pftEvenOdd,
		pftNonZero
	}

	/// <summary>
	/// Called for each new point; pt comes with its position set and may be changed (e.g. its UV).
	/// </summary>
	public delegate void ZFillCallback(
		ContourPoint e1bot, ContourPoint e1top, ContourPoint e2bot, ContourPoint e2top, ref ContourPoint pt);

	public class PolyNode {
		/// <summary>
		/// Empty for the root (the PolyTree itself).
		/// </summary>
		public List<ContourPoint> Contour { get; } = new List<ContourPoint>();

		public List<PolyNode> Childs { get; } = new List<PolyNode>();

		public bool IsHole { get; internal set; }
	}

	public class PolyTree : PolyNode {
	}

	public class Clipper {
		/// <summary>
		/// No init option is supported; with none (0), collinear points are removed from the output.
		/// </summary>
		public Clipper(int initOptions = 0) {
			if (initOptions != 0) {
				throw new NotSupportedException("Clipper init options are not supported");
			}
		}

		public ZFillCallback ZFillFunction { get; set; }

		/// <summary>
		/// Only closed paths; a path of fewer than 3 points is not added and gives false.
		/// </summary>
		public bool AddPath(List<ContourPoint> path, PolyType polyType, bool closed) {
			if (!closed) {
				throw new NotSupportedException("Open paths are not supported");
			}
			if (path == null || path.Count < 3) {
				return false;
			}
			(polyType == PolyType.ptSubject ? this.subjects : this.clips).Add(new List<ContourPoint>(path));
			return true;
		}

		public void Clear() {
			this.subjects.Clear();
			this.clips.Clear();
		}

		/// <summary>
		/// Clears solution, then fills it with the result polygons (outer ones counter-clockwise with
		/// Y up, holes the other way). Both fill types must be the same.
		/// </summary>
		public bool Execute(
			ClipType clipType, List<List<ContourPoint>> solution, PolyFillType subjFillType, PolyFillType clipFillType) {
			solution.Clear();
			var paths = new Paths64();
			if (!this.Run(clipType, subjFillType, clipFillType, paths, null)) {
				return false;
			}
			var points = this.CreatePointLookup();
			foreach (Path64 path in paths) {
				solution.Add(this.ToContour(path, points));
			}
			return true;
		}

		public bool Execute(ClipType clipType, PolyTree polytree, PolyFillType fillType) {
			polytree.Contour.Clear();
			polytree.Childs.Clear();
			var tree = new PolyTree64();
			if (!this.Run(clipType, fillType, fillType, null, tree)) {
				return false;
			}
			this.AddChildren(polytree, tree, this.CreatePointLookup());
			return true;
		}

		private bool Run(ClipType clipType, PolyFillType subjFillType, PolyFillType clipFillType,
			Paths64 paths, PolyTree64 tree) {
			if (subjFillType != clipFillType) {
				throw new NotSupportedException("Different fill types for subject and clip are not supported");
			}
			var clipper = new Clipper64 { PreserveCollinear = false };
			clipper.AddSubject(ToPaths(this.subjects));
			clipper.AddClip(ToPaths(this.clips));
			var type = clipType == ClipType.ctIntersection ? Clipper2Lib.ClipType.Intersection : Clipper2Lib.ClipType.Difference;
			var rule = subjFillType == PolyFillType.pftEvenOdd ? FillRule.EvenOdd : FillRule.NonZero;
			return tree != null ? clipper.Execute(type, rule, tree) : clipper.Execute(type, rule, paths);
		}

		private void AddChildren(PolyNode node, PolyPath64 path, Dictionary<long, ContourPoint> points) {
			for (int i = 0; i < path.Count; i++) {
				PolyPath64 childPath = path.Child(i);
				var child = new PolyNode { IsHole = childPath.IsHole };
				child.Contour.AddRange(this.ToContour(childPath.Polygon, points));
				node.Childs.Add(child);
				this.AddChildren(child, childPath, points);
			}
		}

		private static Paths64 ToPaths(List<List<ContourPoint>> contours) {
			var paths = new Paths64(contours.Count);
			foreach (List<ContourPoint> contour in contours) {
				var path = new Path64(contour.Count);
				foreach (ContourPoint point in contour) {
					path.Add(new Point64((long)point.X, (long)point.Y));
				}
				paths.Add(path);
			}
			return paths;
		}

		private static long Key(long x, long y) {
			return (x << 32) ^ (uint)y;
		}

		/// <summary>
		/// The input points by position; where several share a position, the first added wins.
		/// </summary>
		private Dictionary<long, ContourPoint> CreatePointLookup() {
			var points = new Dictionary<long, ContourPoint>();
			foreach (List<List<ContourPoint>> contours in new[] { this.subjects, this.clips }) {
				foreach (List<ContourPoint> contour in contours) {
					foreach (ContourPoint point in contour) {
						points.TryAdd(Key(point.X, point.Y), point);
					}
				}
			}
			return points;
		}

		private List<ContourPoint> ToContour(Path64 path, Dictionary<long, ContourPoint> points) {
			var contour = new List<ContourPoint>(path.Count);
			foreach (Point64 p in path) {
				long key = Key(p.X, p.Y);
				if (!points.TryGetValue(key, out ContourPoint point)) {
					point = new ContourPoint((int)p.X, (int)p.Y);
					if (this.ZFillFunction != null) {
						this.FillNewPoint(ref point);
					}
					// A new point met again in another output path is the same point.
					points.Add(key, point);
				}
				contour.Add(point);
			}
			return contour;
		}

		/// <summary>
		/// Finds the pair of input edges whose crossing lies nearest to the (rounded) new point and
		/// calls ZFillFunction with them, each edge from its start (bot) to its end (top). Where a
		/// clip edge crosses a subject edge, edge 1 is the clip edge and edge 2 the subject edge,
		/// the one whose UVs the callers interpolate.
		/// </summary>
		private void FillNewPoint(ref ContourPoint point) {
			var near = new List<(ContourPoint Bot, ContourPoint Top, bool IsSubject)>();
			foreach (List<List<ContourPoint>> contours in new[] { this.clips, this.subjects }) {
				foreach (List<ContourPoint> contour in contours) {
					for (int i = 0; i < contour.Count; i++) {
						ContourPoint bot = contour[i];
						ContourPoint top = contour[(i + 1) % contour.Count];
						if (bot != top && DistanceToSegment(point, bot, top) <= 1.5) {
							near.Add((bot, top, contours == this.subjects));
						}
					}
				}
			}
			if (near.Count == 0) {
				return;
			}

			var best = (First: near[0], Second: near[0]);
			double bestDistance = double.MaxValue;
			for (int i = 0; i < near.Count; i++) {
				for (int j = i + 1; j < near.Count; j++) {
					if (!TryCrossing(near[i].Bot, near[i].Top, near[j].Bot, near[j].Top, out double x, out double y)) {
						continue;
					}
					double distance = (x - point.X) * (x - point.X) + (y - point.Y) * (y - point.Y);
					// A clip/subject pair wins over a pair from one side at the same distance.
					if (near[i].IsSubject != near[j].IsSubject) {
						distance -= 1e-9;
					}
					if (distance < bestDistance) {
						bestDistance = distance;
						best = (near[i], near[j]);
					}
				}
			}
			if (best.First.IsSubject && !best.Second.IsSubject) {
				best = (best.Second, best.First);
			}
			this.ZFillFunction(best.First.Bot, best.First.Top, best.Second.Bot, best.Second.Top, ref point);
		}

		private static double DistanceToSegment(ContourPoint p, ContourPoint a, ContourPoint b) {
			double dx = b.X - a.X, dy = b.Y - a.Y;
			double t = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / (dx * dx + dy * dy);
			t = Math.Clamp(t, 0, 1);
			double ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
			return Math.Sqrt(ex * ex + ey * ey);
		}

		/// <summary>
		/// The crossing of two segments that are not parallel, if it lies on both.
		/// </summary>
		private static bool TryCrossing(ContourPoint a1, ContourPoint a2, ContourPoint b1, ContourPoint b2,
			out double x, out double y) {
			double ax = a2.X - a1.X, ay = a2.Y - a1.Y, bx = b2.X - b1.X, by = b2.Y - b1.Y;
			double d = ax * by - ay * bx;
			x = y = 0;
			if (d == 0) {
				return false;
			}
			double cx = b1.X - a1.X, cy = b1.Y - a1.Y;
			double t = (cx * by - cy * bx) / d;
			double s = (cx * ay - cy * ax) / d;
			const double Slack = 1e-9;
			if (t < -Slack || t > 1 + Slack || s < -Slack || s > 1 + Slack) {
				return false;
			}
			x = a1.X + t * ax;
			y = a1.Y + t * ay;
			return true;
		}

		private readonly List<List<ContourPoint>> subjects = new List<List<ContourPoint>>();

		private readonly List<List<ContourPoint>> clips = new List<List<ContourPoint>>();
	}
}
