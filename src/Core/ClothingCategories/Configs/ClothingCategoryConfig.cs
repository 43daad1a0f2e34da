/*
 * Registers the clothing-category pieces with StrangeIoC. The injection overload adds one shared
 * ClothingCategoryContextService, which looks up category contexts by identifier string, and one
 * shared initialization signal, both as CrossContext singletons. The mediation overload pairs the
 * local selection view and the network selection view with their mediators, so each such view gets
 * its matching mediator.
 */
using Belterex.Catalog.Core.ClothingCategories.Network;
using Belterex.Catalog.Core.ClothingCategories.Services;
using Belterex.Catalog.Core.ClothingCategories.Signals;
using Belterex.Catalog.Core.ClothingCategories.Views;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace Belterex.Catalog.Core.ClothingCategories.Configs {
    /// <summary>
    /// Config to register clothing categories.
    /// </summary>
    public class ClothingCategoryConfig : StrangeConfig {

        #region Methods

        /// <inheritdoc />
        public override void MapBindings(IInjectionBinder injectionBinder) {
            injectionBinder.Bind<ClothingCategoryContextService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClothingCategoriesInitializedSignal>().ToSingleton().CrossContext();
        }

        /// <inheritdoc />
        public override void MapBindings(IMediationBinder mediationBinder) {
            mediationBinder.BindView<ClothingCategorySelectionView>()
                .ToMediator<ClothingCategorySelectionMediator>();
            // This mediator keeps the locally selected category and the networked identifier in
            // step.
            mediationBinder.BindView<ClothingCategorySelectionNetworkView>()
                .ToMediator<ClothingCategorySelectionNetworkMediator>();
        }

        #endregion
    }
}
