/*
 * Adds debug actions to the in-game Lunar console for inspecting the clothing database. Start
 * registers three actions and OnDestroy unregisters the actions for this object. One action
 * dispatches the signal that caches all clothings, one logs each asset-bundle visualization that
 * is currently loaded, and one toggles repeating that log on every frame from Update.
 */
using System.Linq;
using LunarConsolePlugin;
using strange.extensions.mediation.impl;
using UnityEngine;
using Belterex.Catalog.Core.ClothingDatabase.Commands;
using Belterex.Catalog.Core.ClothingDatabase.Configs;
using Belterex.Catalog.Core.Clothings.Models;
using Belterex.Catalog.Core.Clothings.Services;

namespace Belterex.Catalog.Calsaza.ClothingDatabase.Diagnostics
{
    /// <summary>
    /// Console actions to mess with the database
    /// </summary>
    public class DatabaseLunarActions : View
    {
        [Inject]
        public CacheAllClothingsSignal CacheAllClothingsSignal{ get; set; }

        [Inject]
        public ClothingAssetBundleService ClothingAssetBundleService { get; set; }

        /// <summary>
        /// Toggled from the console; while true, Update logs the loaded visualizations once per
        /// frame.
        /// </summary>
        private bool printCachedClothingVisualizations;

        #region Methods

        protected override void OnDestroy()
        {
            base.OnDestroy();
            LunarConsole.UnregisterAllActions(this);
        }

        protected override void Start()
        {
            base.Start();
            LunarConsole.RegisterAction("Database - Cache all clothings", this.OnCacheAllClothings);
            LunarConsole.RegisterAction("Database - Print cached clothing visualizations", this.OnPrintCachedClothingVisualizations);
            LunarConsole.RegisterAction("Database - Toggle permanent printing of cached clothing visualizations", this.OnTogglePermanentPrintCachedClothingVisualizations);
        }

        private void OnCacheAllClothings()
        {
            CacheAllClothingsSignal.Dispatch();
        }

        private void OnPrintCachedClothingVisualizations()
        {
            var cachedClothingVisualizations = ClothingAssetBundleService.GetLoadedClothingVisualizations();
            foreach (var clothingVisualization in cachedClothingVisualizations)
            {
                if (clothingVisualization != null)
                {
                    // Logs the part count, using 0 when Parts is null, and whether a texture is
                    // present, for example "Cached clothing visualization with 3 parts (Texture:
                    // True)".
                    Debug.LogFormat("Cached clothing visualization with {0} parts (Texture: {1})",
                        clothingVisualization.Parts == null ? 0 : clothingVisualization.Parts.Count,
                        clothingVisualization.Texture != null);
                }
                else
                {
                    Debug.LogFormat("Null cached clothing visualization");
                }
            }
        }

        private void OnTogglePermanentPrintCachedClothingVisualizations()
        {
            this.printCachedClothingVisualizations = !this.printCachedClothingVisualizations;
        }

        private void OnUseProduction()
        {
            ClothingDatabasePrefs.SetStageFlag(false);
        }

        private void OnUseStage()
        {
            ClothingDatabasePrefs.SetStageFlag(true);
        }

        private void Update()
        {
            // Runs the same logging as the console action, so the output repeats every frame until
            // it is toggled off.
            if (this.printCachedClothingVisualizations)
            {
                this.OnPrintCachedClothingVisualizations();
            }
        }

        #endregion
    }
}
