/*
 * Registers the shuffle button with the mediation binder, so each ShuffleButtonView gets a
 * ShuffleButtonMediator that handles its context's events.
 */
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.Shuffling.Views;
using strange.extensions.mediation.api;

namespace Belterex.Catalog.Calsaza.Shuffling.Configs
{
	public class ShufflingUIModule : StrangeModule
	{
		#region Public Methods

		public override void MapBindings(IMediationBinder mediationBinder)
		{
			mediationBinder.BindView<ShuffleButtonView>().ToMediator<ShuffleButtonMediator>();
		}

		#endregion
	}
}
