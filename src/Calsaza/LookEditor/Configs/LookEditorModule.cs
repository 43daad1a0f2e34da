/*
 * Configures the LookEditor scene for the StrangeIoC setup. It pulls in the clothing configuration
 * as a sub-module, binds two signals as cross-context singletons, and pairs four look editor views
 * with their mediators. Cross-context binding lets other contexts, such as the layer stack that
 * dispatches HighlightClothingSignal, share the same signal instances.
 */
namespace Belterex.Catalog.Calsaza.LookEditor.Configs {
    using Slash.Unity.StrangeIoC.Configs;
    using strange.extensions.injector.api;
    using strange.extensions.mediation.api;
    using Belterex.Catalog.Core.Clothings.Configs;
    using Belterex.Catalog.Core.LookEditor.Network;
    using Belterex.Catalog.Core.LookEditor.Signals;
    using Belterex.Catalog.Core.LookEditor.Views;
    using Belterex.Catalog.Calsaza.LookEditor.Views;

    public class LookEditorModule : StrangeModule {
        #region Constructors and Destructors

        public LookEditorModule() {
            this.SceneName = "LookEditor";

            // Registered in the constructor so the clothing bindings come along whenever this
            // module is used.
            this.AddSubModule<ClothingConfig>();
        }

        #endregion

        #region Public Methods and Operators

        public override void MapBindings(IInjectionBinder injectionBinder) {
            // Signals
            injectionBinder.Bind<ChangeLookEditorStateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<HighlightClothingSignal>().ToSingleton().CrossContext();
        }

        public override void MapBindings(IMediationBinder mediationBinder) {
            // Mediators
            mediationBinder.BindView<LookEditorView>().ToMediator<LookEditorMediator>();
            mediationBinder.BindView<LookEditorNetworkView>().ToMediator<LookEditorNetworkMediator>();
            mediationBinder.BindView<LookLayerView>().ToMediator<LookLayerMediator>();
            mediationBinder.BindView<LookActionsView>().ToMediator<LookActionsMediator>();
        }

        #endregion
    }
}
