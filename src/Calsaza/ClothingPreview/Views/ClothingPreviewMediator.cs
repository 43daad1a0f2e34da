/*
 * Connects the preview view's context to the two preview signals. While the context is registered,
 * a set dispatch wraps the clothing in a new look layer and a clear dispatch sets the layer to
 * null.
 */
using strange.extensions.context.api;
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Calsaza.ClothingPreview.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingPreview.Views
{
	public class ClothingPreviewMediator : DataContextMediator<ClothingPreviewView, ClothingPreviewContext>
	{
		[Inject]
		public ClearPreviewClothingSignal ClearPreviewClothingSignal { get; set; }

		[Inject]
		public SetPreviewClothingSignal SetPreviewClothingSignal { get; set; }

		protected override void RegisterContext(ClothingPreviewContext context)
		{
			base.RegisterContext(context);

			this.SetPreviewClothingSignal.AddListener(this.OnSetPreviewClothing);
			this.ClearPreviewClothingSignal.AddListener(this.OnClearPreviewClothing);
		}

		protected override void UnregisterContext(ClothingPreviewContext context)
		{
			base.UnregisterContext(context);

			// Listeners are removed on unregister, so later dispatches no longer write into the
			// context of a view that is gone.
			this.SetPreviewClothingSignal.RemoveListener(this.OnSetPreviewClothing);
			this.ClearPreviewClothingSignal.RemoveListener(this.OnClearPreviewClothing);
		}

		private void OnClearPreviewClothing()
		{
			this.Context.ClothingLayer = null;
		}

		private void OnSetPreviewClothing(ClothingContext clothing)
		{
			// Each set builds a fresh layer with second argument 0, which replaces any previous
			// layer rather than adding to it.
			this.Context.ClothingLayer = new LookLayerContext(clothing, 0);
		}
	}
}
