/*
 * Mutable node of the category tree: a category plus its child nodes. Foldout and
 * ShowCustomLayerField are not written to the flattened node list, so they reset when the asset
 * reloads.
 */
using System.Collections.Generic;

namespace Belterex.Catalog.Core.ClothingCategories.Data {
    /// <summary>
    /// A category tree node.
    /// </summary>
    public class ClothingCategoryNode {
        
        #region Properties

        public ClothingCategory Category;

        public List<ClothingCategoryNode> ChildNodes;

        public bool Foldout;

        public bool ShowCustomLayerField;

        #endregion
    }
}
