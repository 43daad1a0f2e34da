/*
 * Keeps a look's layers solved and their cages and meshes refreshed as the editing look and its
 * layers change. A new editing look starts a coroutine that loads every layer, waits until each
 * one has reported success or error, and then runs the update. Added or replaced layers are only
 * loaded, while a removed layer triggers an immediate update. The isLookUpdateScheduled flag,
 * shared with the layer-loaded handler, keeps single layer loads from running the update while the
 * coroutine is still waiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.ClothingCombination.Logic;
using Belterex.Catalog.Core.Looks.Commands;
using Belterex.Catalog.Core.Looks.Contexts;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Slash.Unity.StrangeIoC.Coroutines;
using UnityEngine;

namespace Belterex.Catalog.Core.Looks.Bridges {
	public class LookCollisionSolverBridge : StrangeBridge {
		/// <summary>
		/// True only while UpdateAfterLookLayersInitialized is between starting its loads and
		/// finishing its update.
		/// </summary>
		private bool isLookUpdateScheduled;

		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public ICoroutineRunner CoroutineRunner { get; set; }

		[Inject]
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public LoadLookLayerSignal LoadLookLayerSignal { get; set; }

		[Inject]
		public LookCollisionSolver LookCollisionSolver { get; set; }

		[Inject]
        public LookLayerAddedSignal LookLayerAddedSignal { get; set; }

		[Inject]
        public LookLayerLoadedSignal LookLayerLoadedSignal { get; set; }

		[Inject]
        public LookLayerRemovedSignal LookLayerRemovedSignal { get; set; }

		[Inject]
        public LookLayerReplacedSignal LookLayerReplacedSignal { get; set; }

        [Inject]
        public UpdateClothingMeshesSignal UpdateClothingMeshesSignal { get; set; }

        [Inject]
        public UpdateLayerCageSignal UpdateLayerCageSignal { get; set; }

		protected override void Deinit() {
			this.EditingLookChangedSignal.RemoveListener(this.OnEditingLookChanged);
			this.LookLayerAddedSignal.RemoveListener(this.OnLookLayerAdded);
			this.LookLayerRemovedSignal.RemoveListener(this.OnLookLayerRemoved);
			this.LookLayerReplacedSignal.RemoveListener(this.OnLookLayerReplaced);
			this.LookLayerLoadedSignal.RemoveListener(this.OnLookLayerLoaded);
		}

		protected override void Init() {
			this.EditingLookChangedSignal.AddListener(this.OnEditingLookChanged);
			this.LookLayerAddedSignal.AddListener(this.OnLookLayerAdded);
			this.LookLayerRemovedSignal.AddListener(this.OnLookLayerRemoved);
			this.LookLayerReplacedSignal.AddListener(this.OnLookLayerReplaced);
			this.LookLayerLoadedSignal.AddListener(this.OnLookLayerLoaded);
		}

		private void OnEditingLookChanged(LookContext look) {
			this.CoroutineRunner.StartCoroutine(this.UpdateAfterLookLayersInitialized(look));
		}

		private void OnLookLayerAdded(LookContext look, LookLayerContext lookLayer, int insertIndex) {
			this.UpdateLookAfterLookLayerInitialized(look, lookLayer);
		}

		private void OnLookLayerLoaded(LookLayerContext lookLayer) {
			var look = this.ClothingSelectionService.Look;
			// Only a loaded layer that belongs to the current editing look counts. A load that
			// finishes while a whole-look load is in progress is ignored, because the coroutine
			// runs the update once at its end.
			if (look != null && look.Layers.Contains(lookLayer) && !this.isLookUpdateScheduled) {
				this.UpdateLook(look);
			}
		}

		private void OnLookLayerRemoved(LookContext look, LookLayerContext lookLayer) {
			this.UpdateLook(look);
		}

		private void OnLookLayerReplaced(LookContext look, LookLayerContext lookLayer) {
			this.UpdateLookAfterLookLayerInitialized(look, lookLayer);
		}

		private IEnumerator UpdateAfterLookLayersInitialized(LookContext look) {
			look.IsLoading = true;
			this.isLookUpdateScheduled = true;
			// Loads are counted in the callbacks, errors included, so a failed layer still lets
			// the wait finish. For example, with three layers and one error, the count still
			// reaches 3. With zero layers, 0 equals 0 and the wait passes at once.
			var layerCount = look.Layers.Count;
			var layerLoadedCount = 0;
			foreach (var layer in look.Layers) {
				this.LoadLookLayerSignal.Dispatch(new LoadLookLayerParams {
					LookLayer = layer,
					OnSuccess = () => { layerLoadedCount++; },
					OnError = exception => {
						Debug.LogErrorFormat("Error loading look layer: {0}", exception);
						layerLoadedCount++;
					}
				});
			}
			yield return new WaitUntil(() => { return layerLoadedCount == layerCount; });

			this.UpdateLook(look);
            this.isLookUpdateScheduled = false;
			look.IsLoading = false;
		}

		private void UpdateLook(LookContext look) {
			// The solver runs over all layers first. Then cage updates are dispatched for every
			// layer before any mesh update is dispatched.
			this.LookCollisionSolver.Solve(look.Layers);
			foreach (var lookLayer in look.Layers) {
				this.UpdateLayerCageSignal.Dispatch(lookLayer);
			}
			foreach (var lookLayer in look.Layers) {
				this.UpdateClothingMeshesSignal.Dispatch(lookLayer);
			}
		}

		private void UpdateLookAfterLookLayerInitialized(LookContext look, LookLayerContext newLookLayer) {
			// This path does not call UpdateLook itself. The look stays flagged as loading until
			// the layer's load callback clears the flag, on success or on error.
			look.IsLoading = true;
			this.LoadLookLayerSignal.Dispatch(new LoadLookLayerParams {
				LookLayer = newLookLayer,
				OnSuccess = () => { look.IsLoading = false; },
				OnError = exception => {
					Debug.LogErrorFormat("Error loading look layer: {0}", exception);
					look.IsLoading = false;
				}
			});
		}
	}
}
