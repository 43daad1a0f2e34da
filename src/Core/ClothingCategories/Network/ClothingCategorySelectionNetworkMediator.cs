/*
 * Keeps the selected clothing category in step, in both directions, with a networked string
 * identifier. Local changes arrive through SelectedCategoryChangedSignal and are written to the
 * state as the category's identifier, or null when there is no category. Remote changes arrive
 * through the state's SelectedCategoryChanged event. The identifier is turned back into a context
 * via ClothingCategoryContextService and sent out with ChangeSelectedCategorySignal. InitLocal
 * copies the state into the local selection, and InitRemote copies the local selection into the
 * state.
 */
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.ClothingCategories.Services;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Network.Views;
using Slash.Unity.StrangeIoC.Extensions;

namespace Belterex.Catalog.Core.ClothingCategories.Network {
    /// <summary>
    /// Synchronizes category selection between server and client.
    /// </summary>
    public class ClothingCategorySelectionNetworkMediator :
        BaseNetworkMediator<ClothingCategorySelectionNetworkView, ClothingCategorySelectionNetworkState> {

        #region Properties

        [Inject]
        public ChangeSelectedCategorySignal ChangeSelectedCategorySignal { get; set; }

        [Inject]
        public ClothingCategoryContextService ClothingCategoryContextService { get; set; }

        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public SelectedCategoryChangedSignal SelectedCategoryChangedSignal { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void InitLocal(ClothingCategorySelectionNetworkState state) {
            // Applies the value already held in the state through the same lookup and dispatch
            // used for a remote change.
            this.OnRemoteSelectedCategoryChanged(state.SelectedCategory);
        }

        /// <inheritdoc />
        protected override void InitRemote(ClothingCategorySelectionNetworkState state) {
            ClothingCategoryContext category = this.ClothingSelectionService.SelectedCategory;
            // Only the identifier crosses the network, and null stands for no selection.
            state.NetworkSelectedCategory = category == null ? null : category.Identifier;
        }

        /// <inheritdoc />
        protected override void RegisterLocal() {
            this.SelectedCategoryChangedSignal.AddListener(this.OnLocalSelectedCategoryChanged);
        }

        /// <inheritdoc />
        protected override void RegisterState(ClothingCategorySelectionNetworkState state) {
            // This subscription must be undone in UnregisterState; otherwise the state's event
            // keeps this mediator referenced and reacting.
            state.SelectedCategoryChanged += this.OnRemoteSelectedCategoryChanged;
        }

        /// <inheritdoc />
        protected override void UnregisterLocal() {
            this.SelectedCategoryChangedSignal.RemoveListener(this.OnLocalSelectedCategoryChanged);
        }

        /// <inheritdoc />
        protected override void UnregisterState(ClothingCategorySelectionNetworkState state) {
            state.SelectedCategoryChanged -= this.OnRemoteSelectedCategoryChanged;
        }

        private void OnLocalSelectedCategoryChanged(ClothingCategoryContext clothingCategory) {
            // Without a state the local change is not sent anywhere, and it is not kept for later.
            if (this.State != null) {
                this.State.NetworkSelectedCategory = clothingCategory == null ? null : clothingCategory.Identifier;
            }
        }

        private void OnRemoteSelectedCategoryChanged(string newSelectedCategory) {
            // The lookup result is dispatched as it is, so whatever GetContext returns for an
            // unknown or null identifier becomes the local selection.
            ClothingCategoryContext category = this.ClothingCategoryContextService.GetContext(newSelectedCategory);
            this.ChangeSelectedCategorySignal.Dispatch(category);
        }

        #endregion
    }
}
