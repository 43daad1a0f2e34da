/*
 * Wires up the outfit menu module for the scene named OutfitMenu. The model and both visibility
 * signals are cross-context singletons, so other modules such as the navigation bar inject the
 * same instances. Dispatching SetOutfitMenuVisibilitySignal runs SetOutfitMenuVisibilityCommand,
 * and each OutfitMenuView gets an OutfitMenuMediator.
 */
using Belterex.Catalog.Calsaza.OutfitMenu.Commands;
using Belterex.Catalog.Calsaza.OutfitMenu.Models;
using Belterex.Catalog.Calsaza.OutfitMenu.Signals;
using Belterex.Catalog.Calsaza.OutfitMenu.Views;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace Belterex.Catalog.Calsaza.OutfitMenu.Configs {

	public class OutfitMenuConfig : StrangeConfig {
		#region Constructors

		public OutfitMenuConfig() {
			this.SceneName = "OutfitMenu";
		}
		#endregion


		#region Methods

		public override void MapBindings(IInjectionBinder injectionBinder) {
			injectionBinder.Bind<OutfitMenuModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<SetOutfitMenuVisibilitySignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<OutfitMenuVisibilityChangedSignal>().ToSingleton().CrossContext();
		}

		public override void MapBindings(ICommandBinder commandBinder) {
			// The command receives the dispatched bool as its injected IsVisible.
			commandBinder.Bind<SetOutfitMenuVisibilitySignal>().To<SetOutfitMenuVisibilityCommand>();
		}

		public override void MapBindings(IMediationBinder mediationBinder) {
			mediationBinder.BindView<OutfitMenuView>().ToMediator<OutfitMenuMediator>();
		}
		#endregion
	}
}
