/*
 * Drives the loading screen through one clothing database initialization and any number of
 * retries. Registering the context starts loading at once. InitDatabase marks the screen as
 * loading, clears the connection flag and dispatches the init signal with callbacks for the total
 * count, for each loaded clothing and for failure. Loading ends either on the database-initialized
 * signal or in the failure callback, and a Retry from the context repeats the whole sequence.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.StrangeIoC;
using strange.extensions.mediation.api;
using UnityEngine;
using Belterex.Catalog.Core.ClothingDatabase.Signals;

namespace Belterex.Catalog.Calsaza.ClothingDatabase.Views
{
    public class LoadDatabaseMediator : DataContextMediator<LoadDatabaseView, LoadDatabaseContext>
    {
        [Inject]
        public ClothingDatabaseInitializedSignal ClothingDatabaseInitializedSignal { get; set; }

        [Inject]
        public InitClothingDatabaseSignal InitClothingDatabaseSignal { get; set; }

        protected override void RegisterContext(LoadDatabaseContext context)
        {
            base.RegisterContext(context);
            context.Retry += this.OnRetry;

            // Subscribed before InitDatabase so the initialized signal is still caught if
            // initialization completes during the dispatch.
            this.ClothingDatabaseInitializedSignal.AddListener(this.OnClothingDatabaseInitialized);

            this.InitDatabase();
        }

        protected override void UnregisterContext(LoadDatabaseContext context)
        {
            base.UnregisterContext(context);
            context.Retry -= this.OnRetry;

            this.ClothingDatabaseInitializedSignal.RemoveListener(this.OnClothingDatabaseInitialized);
        }

        private void InitDatabase()
        {
            this.Context.IsLoading = true;
            // Cleared on each attempt so a retry hides the previous connection notice.
            this.Context.InternetConnectionFailed = false;

            // ContinueOnDatabaseError is read from the view's inspector flag on every dispatch,
            // retries included.
            this.InitClothingDatabaseSignal.Dispatch(new InitClothingDatabaseParams
            {
                InitializationStarted = this.OnInitializationStarted,
                InitializationFailed = this.OnInitializationFailed,
                ClothingLoaded = this.OnClothingLoaded,
                ContinueOnDatabaseError = this.View.ContinueOnDatabaseError,
            });
        }

        private void OnClothingDatabaseInitialized()
        {
            Debug.LogFormat("Clothing Database initialized");
            this.Context.IsLoading = false;
        }

        private void OnClothingLoaded()
        {
            this.Context.LoadedClothingsCount += 1;
        }

        private void OnInitializationFailed(Exception exception)
        {
            // Show notice to retry (in case there were connection problems)
            if (exception is System.Net.WebException)
            {
                this.Context.InternetConnectionFailed = true;
            }

            // Any failure, network-related or not, ends the loading state.
            this.Context.IsLoading = false;
        }

        private void OnInitializationStarted(int clothingCount)
        {
            this.Context.ClothingsCount = clothingCount;
            // Reset here so a retry counts from zero against the newly reported total.
            this.Context.LoadedClothingsCount = 0;
        }

        private void OnRetry()
        {
            this.InitDatabase();
        }
    }
}
