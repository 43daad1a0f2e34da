// Stand-in for Slash.Math.Geometry.Rectangles (outside code, not in this repository): axis-aligned
// rectangles given by position and size. Classes, since callers compare them with null.
using Slash.Math.Algebra.Vectors;

namespace Slash.Math.Geometry.Rectangles {
	public class RectangleF {
		public RectangleF(float x, float y, float width, float height) {
			this.X = x;
			this.Y = y;
			this.Width = width;
			this.Height = height;
		}

		public float X { get; set; }

		public float Y { get; set; }

		public float Width { get; set; }

		public float Height { get; set; }

		public float XMin {
			get { return this.X; }
		}

		public float YMin {
			get { return this.Y; }
		}

		public float XMax {
			get { return this.X + this.Width; }
		}

		public float YMax {
			get { return this.Y + this.Height; }
		}

		public Vector2F Position {
			get { return new Vector2F(this.X, this.Y); }
		}

		public Vector2F Size {
			get { return new Vector2F(this.Width, this.Height); }
		}

		public Vector2F Center {
			get { return new Vector2F(this.X + this.Width / 2f, this.Y + this.Height / 2f); }
		}

		public static RectangleF FromBounds(float minX, float minY, float maxX, float maxY) {
			return new RectangleF(minX, minY, maxX - minX, maxY - minY);
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}, {1}, {2}, {3}]", this.X, this.Y, this.Width, this.Height);
		}
	}

	public class RectangleI {
		public RectangleI(int x, int y, int width, int height) {
			this.X = x;
			this.Y = y;
			this.Width = width;
			this.Height = height;
		}

		public int X { get; set; }

		public int Y { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public int XMin {
			get { return this.X; }
		}

		public int YMin {
			get { return this.Y; }
		}

		public int XMax {
			get { return this.X + this.Width; }
		}

		public int YMax {
			get { return this.Y + this.Height; }
		}

		public Vector2I Position {
			get { return new Vector2I(this.X, this.Y); }
		}

		public Vector2I Min {
			get { return this.Position; }
		}

		public Vector2I Size {
			get { return new Vector2I(this.Width, this.Height); }
		}

		/// <summary>Position plus half the size, rounded down by integer division.</summary>
		public Vector2I Center {
			get { return new Vector2I(this.X + this.Width / 2, this.Y + this.Height / 2); }
		}

		/// <summary>Width and height are max - min.</summary>
		public static RectangleI FromBounds(int minX, int minY, int maxX, int maxY) {
			return new RectangleI(minX, minY, maxX - minX, maxY - minY);
		}

		public override string ToString() {
			return string.Format("[{0}, {1}, {2}, {3}]", this.X, this.Y, this.Width, this.Height);
		}
	}
}
