/*
 * Configures the ClothingPreview scene module. It binds the set and clear preview signals as
 * cross-context singletons and pairs the preview view with its mediator.
 */
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.ClothingPreview.Signals;
using Belterex.Catalog.Calsaza.ClothingPreview.Views;

namespace Belterex.Catalog.Calsaza.ClothingPreview.Configs
{
	public class ClothingPreviewModule : StrangeModule
	{
		public ClothingPreviewModule()
		{
			this.SceneName = "ClothingPreview";
		}

		public override void MapBindings(IInjectionBinder injectionBinder)
		{
			// Being cross-context lets senders outside this module reach the same instance that
			// the mediator listens to.
			injectionBinder.Bind<SetPreviewClothingSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ClearPreviewClothingSignal>().ToSingleton().CrossContext();
		}

		public override void MapBindings(IMediationBinder mediationBinder)
		{
			mediationBinder.BindView<ClothingPreviewView>().ToMediator<ClothingPreviewMediator>();
		}
	}
}
