/*
 * Serializable config of one clothing category: an identifier, a display name, two wear flags and
 * the two layer numbers that ClothingCategoryContext reads through.
 */
using System;

namespace Belterex.Catalog.Core.ClothingCategories.Data {
    /// <summary>
    /// Configuration of a single clothing category.
    /// </summary>
    [Serializable]
    public class ClothingCategory {

        #region Fields

        public string Identifier;

        public bool IsLegWear;

        public bool IsTopWear;

        public int Layer;

        public int LayerTuck;

        public string Name;

        #endregion
    }
}
