/*
 * Module for the LoadDatabase scene; its only mapping pairs LoadDatabaseView with
 * LoadDatabaseMediator, so that mediator is attached whenever the view appears.
 */
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.mediation.api;
using Belterex.Catalog.Calsaza.ClothingDatabase.Views;

namespace Belterex.Catalog.Calsaza.ClothingDatabase.Configs
{
    public class LoadClothingDatabaseModule : StrangeModule
    {
        #region Constructors

        public LoadClothingDatabaseModule()
        {
            // Ties this module to the scene of that name.
            this.SceneName = "LoadDatabase";
        }

        #endregion

        #region Public Methods

        public override void MapBindings(IMediationBinder mediationBinder)
        {
            mediationBinder.BindView<LoadDatabaseView>().ToMediator<LoadDatabaseMediator>();
        }

        #endregion
    }
}
