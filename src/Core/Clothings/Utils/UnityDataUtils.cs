using System;
using Belterex.Catalog.Data;

namespace Belterex.Catalog.Core.Clothings.Utils
{
    /// <summary>
    ///   Utilities for converting Unity types into Catalog data types.
    /// </summary>
    public static class UnityDataUtils
    {
        /// <summary>
        /// Converts a color to a data color.
        /// </summary>
        /// <param name="color">Color to convert.</param>
        /// <returns>Data color.</returns>
        public static Color ToDataColor(this UnityEngine.Color color)
        {
            // Channels are scaled from 0 to 1 into 0 to 255 and rounded to the nearest value; for
            // example 0.5 becomes 128.
            return new Color((int)Math.Round(color.r*255f), (int)Math.Round(color.g * 255f), (int)Math.Round(color.b * 255f));
        }

        /// <summary>
        /// Converts a data color to Unity color.
        /// </summary>
        /// <param name="color">Data color to convert.</param>
        /// <returns>Unity color.</returns>
        public static UnityEngine.Color ToUnityColor(this Color color)
        {
            // Reverses ToDataColor but always drops alpha; the Unity constructor sets it to 1.
            return new UnityEngine.Color(color.R / 255f, color.G / 255f, color.B / 255f);
        }
    }
}
