using System;
using System.Collections.Generic;
using System.Linq;

namespace Belterex.Catalog.Core.ClothingCategories.Data {
    /// <summary>
    /// Main configuration data.
    /// </summary>
    [Serializable]
    public class ClothingCategoriesConfig {

        #region Fields

        /// <summary>
        /// All nodes in the tree starting from node at index 0.
        /// </summary>
        public List<ClothingCategoryDefinitions.SerializableNode> Nodes;

        #endregion
    }
}
