using System;
using Belterex.Catalog.Core.ClothingCategories.Views;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;

namespace Belterex.Catalog.Core.ClothingCategories.Contexts {
    /// <summary>
    /// Context for a clothing category button to select categories.
    /// Used by <see cref="ClothingCategorySelectionContext"/>.
    /// </summary>
    public class ClothingCategoryButtonContext : Context {

        #region Fields

        /// <summary>
        /// Kept in a data-bind property, so bound UI updates when Category is reassigned.
        /// </summary>
        private readonly Property<ClothingCategoryContext> categoryProperty = new Property<ClothingCategoryContext>();

        #endregion

        #region Events

        /// <summary>
        /// Called when this category should be selected.
        /// </summary>
        public event Action<ClothingCategoryButtonContext> Select;

        #endregion

        #region Properties

        /// <summary>
        /// The category this button selects.
        /// </summary>
        public ClothingCategoryContext Category {
            get { return this.categoryProperty.Value; }
            set { this.categoryProperty.Value = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Should be called when this category should be selected.
        /// </summary>
        public void DoSelect() {
            // Public entry point for data-bound UI; it raises Select with this button as the
            // sender.
            this.OnSelect();
        }

        private void OnSelect() {
            // Copying the delegate first means a listener removed in between cannot leave a null
            // to be invoked.
            Action<ClothingCategoryButtonContext> handler = this.Select;
            if (handler != null) {
                handler(this);
            }
        }

        #endregion
    }
}
