/*
 * Configures the ClothingDetails scene. It brings in the network configuration and the shopping
 * cart module, adds the variants bridge, and maps injections, commands and the view-mediator pair.
 * The details model and the clear and show signals are bound as cross-context singletons, so other
 * modules inject the same instances, while the two change signals are singletons of this context
 * only. Each clear, show and gallery-selection signal is bound to a command that runs whenever
 * that signal is dispatched.
 */
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Belterex.Catalog.Core.ClothingDetails.Bridges;
using Belterex.Catalog.Core.ClothingDetails.Commands;
using Belterex.Catalog.Core.ClothingDetails.Models;
using Belterex.Catalog.Core.ClothingDetails.Signals;
using Belterex.Catalog.Core.Network.Configs;
using Belterex.Catalog.Calsaza.ClothingDetails.Views;
using Belterex.Catalog.Calsaza.ShoppingCart.Configs;

namespace Belterex.Catalog.Calsaza.ClothingDetails.Configs
{
    public class ClothingDetailsModule : StrangeModule
    {
        #region Constructors

        public ClothingDetailsModule()
        {
            this.SceneName = "ClothingDetails";

            this.AddSubModule<NetworkConfig>();
            this.AddBridge<ClothingDetailsVariantsBridge>();
            this.AddSubModule<ShoppingCartModule>();
        }

        #endregion

        #region Public Methods

        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ClothingDetailsClothingChangedSignal>().ToSingleton();
            injectionBinder.Bind<SelectedClothingGalleryImageChangedSignal>().ToSingleton();

            // CrossContext makes these instances reachable from other contexts, such as the looks
            // bridge that reads ClothingDetailsModel and dispatches ClearClothingDetailsSignal.
            injectionBinder.Bind<ClothingDetailsModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClearClothingDetailsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowClothingDetailsSignal>().ToSingleton().CrossContext();
        }

        public override void MapBindings(ICommandBinder commandBinder)
        {
            commandBinder.Bind<ClearClothingDetailsSignal>().To<ClearClothingDetailsCommand>();
            commandBinder.Bind<ShowClothingDetailsSignal>().To<ShowClothingDetailsCommand>();
            commandBinder.Bind<SelectClothingGalleryImageSignal>().To<SelectClothingGalleryImageCommand>();
            commandBinder.Bind<SelectNextClothingGalleryImageSignal>().To<SelectNextClothingGalleryImageCommand>();
            commandBinder.Bind<SelectPrevClothingGalleryImageSignal>().To<SelectPrevClothingGalleryImageCommand>();
        }

        public override void MapBindings(IMediationBinder mediationBinder)
        {
            // A ClothingDetailsMediator is created for each ClothingDetailsView that appears in
            // this context.
            mediationBinder.BindView<ClothingDetailsView>().ToMediator<ClothingDetailsMediator>();
        }

        #endregion
    }
}
