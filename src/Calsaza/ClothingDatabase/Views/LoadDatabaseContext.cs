/*
 * Bindable state for the database loading screen: the total clothing count, how many clothings
 * have loaded, whether loading is in progress, and whether it failed on a connection error.
 * DoRetry, callable from the UI, raises Retry so the mediator can start loading again.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;

namespace Belterex.Catalog.Calsaza.ClothingDatabase.Views
{
    public class LoadDatabaseContext : Context
    {
        public event Action Retry;

        /// <summary>
        /// Set to the total reported when initialization starts; the loaded count is reset to 0 at
        /// the same moment, so a value such as 12 against 40 describes only the current attempt.
        /// </summary>
        private readonly Property<int> clothingsCountProperty = new Property<int>();

        private readonly Property<bool> internetConnectionFailedProperty = new Property<bool>();

        private readonly Property<bool> isLoadingProperty = new Property<bool>();

        private readonly Property<int> loadedClothingsCountProperty = new Property<int>();

        public int ClothingsCount
        {
            get { return this.clothingsCountProperty.Value; }
            set { this.clothingsCountProperty.Value = value; }
        }

        public bool InternetConnectionFailed
        {
            get { return this.internetConnectionFailedProperty.Value; }
            set { this.internetConnectionFailedProperty.Value = value; }
        }

        public bool IsLoading
        {
            get { return this.isLoadingProperty.Value; }
            set { this.isLoadingProperty.Value = value; }
        }

        public int LoadedClothingsCount
        {
            get { return this.loadedClothingsCountProperty.Value; }
            set { this.loadedClothingsCountProperty.Value = value; }
        }

        public void DoRetry()
        {
            this.OnRetry();
        }

        private void OnRetry()
        {
            var handler = this.Retry;
            if (handler != null) handler();
        }
    }
}
