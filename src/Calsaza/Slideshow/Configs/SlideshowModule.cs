/*
 * Configures the slideshow scene module. It names the scene, adds a navigation bar submodule with
 * the outfit menu button turned off, and adds the bridge that ties category selection to the call
 * to action. It also maps the slideshow view to its mediator and binds the call-to-action signal.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.NavigationBar.Configs;
using Belterex.Catalog.Calsaza.Slideshow.Bridges;
using Belterex.Catalog.Calsaza.Slideshow.Signals;
using Belterex.Catalog.Calsaza.Slideshow.Views;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace Belterex.Catalog.Calsaza.Slideshow.Configs
{
	public class SlideshowModule : StrangeModule
	{
		#region Constructors

		public SlideshowModule()
		{
			this.SceneName = "Slideshow";
			NavigationBarModule navigationBarModule = new NavigationBarModule
			{
				SetupSettings = new NavigationBarModule.Settings
				{
					ShowOutfitMenuButton = false
				}
			};
			this.AddSubModule(navigationBarModule);
			this.AddBridge<SlideshowCategorySelectionBridge>();
		}

		#endregion

		#region Public Methods

		public override void MapBindings(IMediationBinder mediationBinder)
		{
			mediationBinder.BindView<SlideshowView>().ToMediator<SlideshowMediator>();
		}

		public override void MapBindings(IInjectionBinder injectionBinder)
		{
			// As a singleton, one signal instance is shared, so the bridge's dispatches reach the
			// mediator's listener.
			injectionBinder.Bind<SetCallToActionVisibilitySignal>().ToSingleton();
		}

		#endregion
	}
}
