using System.Text;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.Clothings.Data {
	/// <summary>
	/// Builds clothing contours from the contour assets in a clothing's asset bundle.
	/// </summary>
	public static class ContourUtils {
		/// <summary>
		/// Reads contour data written by ClothingContourSerialization and computes its contour.
		/// </summary>
		public static ClothingContour LoadContourFromFile(string text) {
			return ClothingContourUtils.ComputeContour(ClothingContourSerialization.DeserializeContourData(text));
		}

		/// <summary>
		/// Clothing-wide contour assets of older bundles hold the same sections as UTF-8 bytes.
		/// </summary>
		public static ClothingContour ConvertFromOldContourData(byte[] data) {
			return LoadContourFromFile(Encoding.UTF8.GetString(data));
		}
	}
}
