/*
 * Configures the NavigationBar module, which brings in the cart and shopping cart modules as
 * submodules. It binds one NavigationBarModel instance. When SetupModuleSignal delivers a Settings
 * object, it copies that object's two button flags into the model, so those flags change only on
 * setup.
 */
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Belterex.Catalog.Core.Carts.Configs;
using Belterex.Catalog.Calsaza.NavigationBar.Views;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.ShoppingCart.Configs;
using Belterex.Catalog.Calsaza.NavigationBar.Models;

namespace Belterex.Catalog.Calsaza.NavigationBar.Configs
{
	public class NavigationBarModule : StrangeModule
	{
		private NavigationBarModel navigationBarModel;

		#region Unity lifecycle

		public NavigationBarModule()
		{
			this.SceneName = "NavigationBar";

			// Default settings show both buttons.
			this.SetupSettings = new Settings();

			this.AddSubModule<CartModule>();
			this.AddSubModule<ShoppingCartModule>();
		}
		#endregion

		#region Public methods
		public override void MapBindings(IInjectionBinder injectionBinder)
		{
			this.navigationBarModel = new NavigationBarModel();
			// Bound to this exact object, so the listener below and every injection share it.
			injectionBinder.Bind<NavigationBarModel>().To(this.navigationBarModel);

			// The payload is cast to Settings: any other type throws InvalidCastException, and
			// null throws on the field read.
			injectionBinder.GetInstance<Slash.Unity.StrangeIoC.Modules.Signals.SetupModuleSignal>().AddListener((object settingsObject) =>
			{
				Settings settings = (Settings)settingsObject;
				this.navigationBarModel.ShowCatalogButton = settings.ShowCatalogButton;
				this.navigationBarModel.ShowOutfitMenuButton = settings.ShowOutfitMenuButton;
			});
		}

		public override void MapBindings(IMediationBinder mediationBinder)
		{
			mediationBinder.BindView<NavigationBarView>().ToMediator<NavigationBarMediator>();
		}
		#endregion

		public class Settings
		{
			public bool ShowCatalogButton = true;

			public bool ShowOutfitMenuButton = true;
		}
	}
}
