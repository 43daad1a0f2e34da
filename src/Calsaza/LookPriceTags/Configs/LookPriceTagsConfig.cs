/*
 * Configures the LookPriceTags scene: its visibility signal is shared across contexts, and its
 * view is paired with a mediator.
 */
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Belterex.Catalog.Calsaza.LookPriceTags.Signals;
using Belterex.Catalog.Calsaza.LookPriceTags.Views;
using Slash.Unity.StrangeIoC.Configs;

namespace Belterex.Catalog.Calsaza.LookPriceTags.Configs
{
	public class LookPriceTagsConfig : StrangeConfig
	{
		#region Unity lifecycle

		public LookPriceTagsConfig()
		{
			this.SceneName = "LookPriceTags";
		}

		#endregion

		#region Public methods
		public override void MapBindings(IInjectionBinder injectionBinder)
		{
			// One instance is shared by every context, so a dispatch from another scene reaches
			// LookPriceTagsMediator.
			injectionBinder.Bind<SetPriceTagsVisibilitySignal>()
				.ToSingleton().CrossContext();
		}

		public override void MapBindings(IMediationBinder mediationBinder)
		{
			mediationBinder.BindView<LookPriceTagsView>().ToMediator<LookPriceTagsMediator>();
		}
		#endregion
	}
}
