using Belterex.Catalog.Core.Network.Views;

namespace Belterex.Catalog.Core.ClothingCategories.Network {
    /// <summary>
    /// View for a synchronized, selected clothing category.
    /// </summary>
    public class ClothingCategorySelectionNetworkView :
        BaseNetworkView<ClothingCategorySelectionNetworkState> {

        #region Methods

        /// <summary>
        /// Sets the clothing category <see cref="State"/>.
        /// </summary>
        /// <param name="category"></param>
        public void SetSelectedCategory(string category) {
            // Calls before a state is attached are ignored.
            if (this.State != null) {
                this.State.NetworkSelectedCategory = category;
            }
        }

        #endregion
    }
}
