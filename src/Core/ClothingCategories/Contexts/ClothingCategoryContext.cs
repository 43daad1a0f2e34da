/*
 * Wraps one ClothingCategory config with the tree data a view needs: an identifier, a parent link
 * and a sub-category flag. Layer, LayerTuck and Name read through to Config. While Config is null
 * they fall back to 0, 0 and an empty string.
 */
using Belterex.Catalog.Core.ClothingCategories.Data;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;

namespace Belterex.Catalog.Core.ClothingCategories.Contexts {
    /// <summary>
    /// Context for a clothing category.
    /// </summary>
    public class ClothingCategoryContext : Context {

        #region Properties

        public ClothingCategory Config { get; set; }

        public bool HasSubCategories { get; set; }

        public string Identifier { get; set; }

        public int Layer {
            get { return this.Config == null ? 0 : this.Config.Layer; }
        }

        public int LayerTuck {
            get { return this.Config == null ? 0 : this.Config.LayerTuck; }
        }

        public string Name {
            get { return this.Config == null ? string.Empty : this.Config.Name; }
        }

        public ClothingCategoryContext ParentCategory { get; set; }

        #endregion
    }
}
