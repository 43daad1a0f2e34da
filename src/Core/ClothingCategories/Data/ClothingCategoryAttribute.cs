using UnityEngine;

namespace Belterex.Catalog.Core.ClothingCategories.Data {
    /// <summary>
    /// Field marked with <see cref="ClothingCategoryAttribute"/> will be picked from a list of all clothing
    /// categories.
    /// </summary>
    public class ClothingCategoryAttribute : PropertyAttribute {

        #region Constructors

        /// <summary>
        /// Marker only: the attribute carries no state and serves as a hook for a property drawer.
        /// </summary>
        public ClothingCategoryAttribute() { }

        #endregion

    }
}
