/*
 * Configures the LookRenderer scene: RenderLookSignal is bound as one cross-context instance, and
 * LookRendererView is paired with LookRendererMediator.
 */
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Belterex.Catalog.Calsaza.LookRenderer.Signals;
using Belterex.Catalog.Calsaza.LookRenderer.Views;
using Slash.Unity.StrangeIoC.Configs;

namespace Belterex.Catalog.Calsaza.LookRenderer.Configs
{
	public class LookRendererConfig : StrangeConfig
	{
		#region Unity lifecycle

		public LookRendererConfig()
		{
			this.SceneName = "LookRenderer";
		}

		#endregion

		#region Public methods
		public override void MapBindings(IInjectionBinder injectionBinder)
		{
			// Shared so that a dispatch from any context reaches the renderer's mediator, which
			// listens to this instance.
			injectionBinder.Bind<RenderLookSignal>()
				.ToSingleton().CrossContext();
		}

		public override void MapBindings(IMediationBinder mediationBinder)
		{
			mediationBinder.BindView<LookRendererView>().ToMediator<LookRendererMediator>();
		}
		#endregion
	}
}
