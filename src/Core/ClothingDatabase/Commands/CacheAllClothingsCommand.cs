/*
 * A StrangeIoC command that loads each clothing's asset bundle in sequence and unloads it as soon
 * as the load callback fires, then logs how many clothings there are. The command is retained
 * while its coroutine runs and released through the callback at the end.
 */
using System.Collections;
using Slash.Unity.StrangeIoC.Coroutines;
using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.ClothingDatabase.Services;

namespace Belterex.Catalog.Core.ClothingDatabase.Commands
{
    public class CacheAllClothingsCommand : Command
    {
        #region Public Properties

        [Inject]
        public ClothingAssetBundleService ClothingAssetBundleService { get; set; }

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public IClothingDatabase Database { get; set; }

        #endregion

        #region Public Methods and Operators

        public override void Execute()
        {
            this.ExecuteAsync();
        }

        #endregion

        #region Methods

        private IEnumerator CacheClothings(System.Action callback)
        {
            for (int i = 0; i < this.Database.Clothings.Count; i++)
            {
                Clothing clothing = this.Database.Clothings[i];
                // Yielding the load makes each bundle finish before the next one starts.
                yield return this.ClothingAssetBundleService.LoadAssetBundle(
                    clothing, assetBundle => { this.ClothingAssetBundleService.UnloadAssetBundle(clothing); }, null);
            }

            Debug.LogFormat("Cached {0} clothings", this.Database.Clothings.Count);
            // The callback is Release, so the command stays alive until every clothing has been
            // processed.
            callback();
        }

        private void ExecuteAsync()
        {
            // Retain must happen before the coroutine starts, or Strange would release the command
            // as soon as Execute returns.
            this.Retain();
            this.CoroutineRunner.StartCoroutine(this.CacheClothings(this.Release));
        }

        #endregion
    }
}
