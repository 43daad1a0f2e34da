/*
 * Sets up the filter UI scene named "Filters" on top of the core FiltersModule. The two menu
 * visibility signals are bound as cross-context singletons, so other modules can open the filter
 * menu and hear when it changes. The filter menu and filter control views are paired with their
 * mediators.
 */
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Belterex.Catalog.Core.Filters.Configs;
using Belterex.Catalog.Calsaza.Filters.Signals;
using Belterex.Catalog.Calsaza.Filters.Views;

namespace Belterex.Catalog.Calsaza.Filters.Configs
{
    public class FiltersUIModule : StrangeModule
    {
        #region Constructors

        public FiltersUIModule()
        {
            this.SceneName = "Filters";
            this.AddSubModule<FiltersModule>();
        }

        #endregion

        #region StrangeModule

        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            // Singleton plus CrossContext means a dispatch from another module and a listener in
            // this one use the same signal instance.
            injectionBinder.Bind<SetFilterMenuVisibilitySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FilterMenuVisibilityChangedSignal>().ToSingleton().CrossContext();
        }

        public override void MapBindings(IMediationBinder mediationBinder)
        {
            mediationBinder.BindView<FilterMenuView>().ToMediator<FilterMenuMediator>();
            mediationBinder.BindView<FilterControlView>().ToMediator<FilterControlMediator>();
        }

        #endregion
    }
}
