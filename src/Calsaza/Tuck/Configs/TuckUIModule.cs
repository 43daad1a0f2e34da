using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.mediation.api;
using Belterex.Catalog.Calsaza.Designer.Views;
using Belterex.Catalog.Calsaza.Tuck.Views;

namespace Belterex.Catalog.Calsaza.Tuck.Configs {
	/// <summary>
	/// The designer's tuck toggle button; the tuck logic comes with the look module.
	/// </summary>
	public class TuckUIModule : StrangeModule {
		public override void MapBindings(IMediationBinder mediationBinder) {
			mediationBinder.BindView<DesignerView>().ToMediator<ToggleTuckButtonMediator>();
		}
	}
}
