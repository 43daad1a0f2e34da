/*
 * Configures the ShoppingCart scene together with the cart and wait overlay submodules.
 * OpenShoppingCartSignal is bound as a cross-context singleton, so the instance that
 * ShoppingCartButtonMediator dispatches is the same one listeners in other contexts receive. The
 * mediation bindings pair the cart view, the cart button view and the on-screen keyboard view with
 * their mediators, so each of these views in the scene gets its mediator.
 */
namespace Belterex.Catalog.Calsaza.ShoppingCart.Configs
{
    using Slash.Unity.StrangeIoC.Configs;
    using strange.extensions.injector.api;
    using strange.extensions.mediation.api;
    using Belterex.Catalog.Core.Carts.Configs;
    using Belterex.Catalog.Calsaza.ScreenKeyboard.Views;
    using Belterex.Catalog.Calsaza.ShoppingCart.Signals;
    using Belterex.Catalog.Calsaza.ShoppingCart.Views;
    using Belterex.Catalog.Calsaza.WaitOverlay.Configs;

    public class ShoppingCartModule : StrangeModule
    {
        public ShoppingCartModule()
        {
            this.SceneName = "ShoppingCart";
            this.AddSubModule<CartModule>();
            this.AddSubModule<WaitOverlayModule>();
        }

        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<OpenShoppingCartSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        ///     Maps mediator bindings.
        /// </summary>
        public override void MapBindings(IMediationBinder mediationBinder)
        {
            mediationBinder.BindView<ShoppingCartView>().ToMediator<ShoppingCartMediator>();
            mediationBinder.BindView<ShoppingCartButtonView>().ToMediator<ShoppingCartButtonMediator>();
            mediationBinder.BindView<ScreenKeyboardView>().ToMediator<ScreenKeyboardMediator>();
        }
    }
}
