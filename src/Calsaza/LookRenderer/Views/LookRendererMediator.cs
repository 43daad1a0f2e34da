using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Calsaza.LookRenderer.Signals;
using Belterex.Catalog.Core.ClothingCombination.Logic;
using Belterex.Catalog.Core.Looks.Commands;
using Belterex.Catalog.Core.Looks.Signals;

namespace Belterex.Catalog.Calsaza.LookRenderer.Views
{
	/// <summary>
	/// Forwards render requests to the view while the context is registered; requests arriving
	/// after unregistering are not received.
	/// </summary>
	public class LookRendererMediator : DataContextMediator<LookRendererView, LookRendererContext>
	{
		#region Properties

		[Inject]
		public LoadLookLayerSignal LoadLookLayerSignal { get; set; }

		[Inject]
		public LookCollisionSolver LookCollisionSolver { get; set; }

		[Inject]
		public RenderLookSignal RenderLookSignal { get; set; }

		[Inject]
		public UpdateClothingMeshesSignal UpdateClothingMeshesSignal { get; set; }

		[Inject]
		public UpdateLayerCageSignal UpdateLayerCageSignal { get; set; }

		#endregion

		#region Methods

		protected override void RegisterContext(LookRendererContext context)
		{
			base.RegisterContext(context);

			this.RenderLookSignal.AddListener(this.OnRenderLook);
		}

		protected override void UnregisterContext(LookRendererContext context)
		{
			base.UnregisterContext(context);

			this.RenderLookSignal.RemoveListener(this.OnRenderLook);
		}

		/// <summary>
		/// The look's layers are loaded, solved, caged and meshed first, as for the editing look;
		/// the look is drawn once the last layer has loaded (or failed).
		/// </summary>
		private void OnRenderLook(RenderLookParams data)
		{
			// Throws if data is null. One more than the layers for the call after the loop, so a look
			// whose layers load at once (or that has none) is drawn once.
			var pendingLayers = data.Look.Layers.Count + 1;
			void OnLayerLoaded()
			{
				if (--pendingLayers > 0)
				{
					return;
				}
				this.LookCollisionSolver.Solve(data.Look.Layers);
				foreach (var layer in data.Look.Layers)
				{
					this.UpdateLayerCageSignal.Dispatch(layer);
				}
				foreach (var layer in data.Look.Layers)
				{
					this.UpdateClothingMeshesSignal.Dispatch(layer);
				}
				this.View.RenderLook(data.Look, data.TargetTexture);
			}

			foreach (var layer in data.Look.Layers)
			{
				this.LoadLookLayerSignal.Dispatch(new LoadLookLayerParams
				{
					LookLayer = layer, OnSuccess = OnLayerLoaded, OnError = exception => OnLayerLoaded()
				});
			}
			OnLayerLoaded();
		}

		#endregion
	}
}
