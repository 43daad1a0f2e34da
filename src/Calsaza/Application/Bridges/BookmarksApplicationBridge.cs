/*
 * Chains bookmark loading to clothing database startup: once this bridge is initialized, each
 * ClothingDatabaseInitializedSignal dispatch is answered with a LoadBookmarksSignal dispatch.
 */
namespace Belterex.Catalog.Calsaza.Application.Bridges
{
#region Using Directives

using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.Bookmarks.Signals;
using Belterex.Catalog.Core.ClothingDatabase.Signals;

#endregion

    public class BookmarksApplicationBridge : StrangeBridge
    {
    #region Properties

        [Inject]
        public ClothingDatabaseInitializedSignal ClothingDatabaseInitializedSignal { get; set; }

        [Inject]
        public LoadBookmarksSignal LoadBookmarksSignal { get; set; }

    #endregion

    #region Methods

        protected override void Deinit()
        {
            base.Deinit();

            this.ClothingDatabaseInitializedSignal.RemoveListener(this.OnClothingDatabaseInitialized);
        }

        /// <summary>
        /// AddListener, unlike the AddOnce used by ApplicationEntryBridge, keeps the handler for
        /// every later dispatch until Deinit removes it, so each database initialization loads
        /// bookmarks again.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // load saved bookmarks after clothing database has been loaded
            this.ClothingDatabaseInitializedSignal.AddListener(this.OnClothingDatabaseInitialized);
        }

        private void OnClothingDatabaseInitialized()
        {
            this.LoadBookmarksSignal.Dispatch();
        }

    #endregion
    }
}
