// Stand-in for the engine's textures (UnityEngine.Texture, Texture2D, RenderTexture, TextureFormat,
// Sprite; outside code, not in this repository). Each texture holds a real RGBA pixel buffer, 8 bits
// per channel, row 0 at the bottom as in the engine. Texture2D decodes PNG/JPG (StbImageSharp) and
// encodes PNG (StbImageWriteSharp). Nothing draws into a render texture here, so it keeps whatever
// pixels it holds (blank when new).
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine {
	public enum TextureFormat {
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object {
		int widthValue;
		int heightValue;

		/// <summary>RGBA bytes, width * height * 4, bottom row first.</summary>
		internal byte[] pixels = new byte[0];

		public virtual int width {
			get { return this.widthValue; }
			set { this.Resize(value, this.heightValue); }
		}

		public virtual int height {
			get { return this.heightValue; }
			set { this.Resize(this.widthValue, value); }
		}

		internal void Resize(int newWidth, int newHeight) {
			if (newWidth < 0 || newHeight < 0) {
				throw new ArgumentException("Texture size must not be negative");
			}
			this.widthValue = newWidth;
			this.heightValue = newHeight;
			this.pixels = new byte[newWidth * newHeight * 4];
		}
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
			this.format = textureFormat;
			this.Resize(width, height);
		}

		public TextureFormat format { get; private set; }

		/// <summary>Out-of-range coordinates are clamped to the edge.</summary>
		public Color GetPixel(int x, int y) {
			if (this.width == 0 || this.height == 0) {
				return Color.clear;
			}
			int i = this.Index(Mathf.Clamp(x, 0, this.width - 1), Mathf.Clamp(y, 0, this.height - 1));
			return new Color32(this.pixels[i], this.pixels[i + 1], this.pixels[i + 2], this.pixels[i + 3]);
		}

		/// <summary>Out-of-range coordinates are ignored.</summary>
		public void SetPixel(int x, int y, Color color) {
			if (x < 0 || y < 0 || x >= this.width || y >= this.height) {
				return;
			}
			this.Store(this.Index(x, y), color);
		}

		/// <summary>All pixels, row by row from the bottom.</summary>
		public Color[] GetPixels() {
			var colors = new Color[this.width * this.height];
			for (int i = 0; i < colors.Length; i++) {
				colors[i] = new Color32(this.pixels[i * 4], this.pixels[i * 4 + 1], this.pixels[i * 4 + 2], this.pixels[i * 4 + 3]);
			}
			return colors;
		}

		public void SetPixels(Color[] colors) {
			if (colors == null || colors.Length != this.width * this.height) {
				throw new ArgumentException("SetPixels needs exactly width * height colours");
			}
			for (int i = 0; i < colors.Length; i++) {
				this.Store(i * 4, colors[i]);
			}
		}

		/// <summary>
		/// Copies the rectangle of the active render texture to (destX, destY); without an active
		/// render texture there is no screen to read from and the pixels stay as they are.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) {
			RenderTexture from = RenderTexture.active;
			if (from == null) {
				return;
			}
			int sx = (int)source.x;
			int sy = (int)source.y;
			for (int y = 0; y < (int)source.height; y++) {
				for (int x = 0; x < (int)source.width; x++) {
					int fx = sx + x, fy = sy + y, tx = destX + x, ty = destY + y;
					if (fx < 0 || fy < 0 || fx >= from.width || fy >= from.height || tx < 0 || ty < 0 || tx >= this.width || ty >= this.height) {
						continue;
					}
					int fi = (fy * from.width + fx) * 4;
					this.Store(this.Index(tx, ty), new Color32(from.pixels[fi], from.pixels[fi + 1], from.pixels[fi + 2], from.pixels[fi + 3]));
				}
			}
		}

		/// <summary>Uploads to the graphics card in the engine; the buffer here is the texture itself.</summary>
		public void Apply() {
		}

		public void Apply(bool updateMipmaps) {
		}

		/// <summary>Decodes a PNG or JPG and takes on its size; false (texture unchanged) when it can't.</summary>
		public bool LoadImage(byte[] data) {
			if (data == null || data.Length == 0) {
				return false;
			}
			ImageResult image;
			try {
				image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception) {
				return false;
			}
			if (image == null || image.Data == null) {
				return false;
			}
			this.Resize(image.Width, image.Height);
			int row = image.Width * 4;
			for (int y = 0; y < image.Height; y++) {
				Buffer.BlockCopy(image.Data, (image.Height - 1 - y) * row, this.pixels, y * row, row);
			}
			if (this.format == TextureFormat.RGB24) {
				for (int i = 3; i < this.pixels.Length; i += 4) {
					this.pixels[i] = 255;
				}
			}
			return true;
		}

		/// <summary>PNG of the pixels (RGB for RGB24, else RGBA); null for an empty texture.</summary>
		public byte[] EncodeToPNG() {
			if (this.width == 0 || this.height == 0) {
				return null;
			}
			bool rgb = this.format == TextureFormat.RGB24;
			int channels = rgb ? 3 : 4;
			var data = new byte[this.width * this.height * channels];
			for (int y = 0; y < this.height; y++) {
				for (int x = 0; x < this.width; x++) {
					int from = this.Index(x, y);
					int to = ((this.height - 1 - y) * this.width + x) * channels;
					Buffer.BlockCopy(this.pixels, from, data, to, channels);
				}
			}
			using (var stream = new MemoryStream()) {
				new ImageWriter().WritePng(data, this.width, this.height,
						rgb ? StbImageWriteSharp.ColorComponents.RedGreenBlue : StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}

		int Index(int x, int y) {
			return (y * this.width + x) * 4;
		}

		void Store(int index, Color32 color) {
			this.pixels[index] = color.r;
			this.pixels[index + 1] = color.g;
			this.pixels[index + 2] = color.b;
			this.pixels[index + 3] = this.format == TextureFormat.RGB24 ? (byte)255 : color.a;
		}
	}

	public class RenderTexture : Texture {
		public RenderTexture(int width, int height, int depth) {
			this.depth = depth;
			this.Resize(width, height);
		}

		/// <summary>The render texture that ReadPixels reads from; null means the screen.</summary>
		public static RenderTexture active { get; set; }

		public int depth { get; set; }

		public bool Create() {
			return true;
		}

		public void Release() {
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }

		public Rect rect { get; private set; }

		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}
}
