/*
 * A bindable data context for the preview view that holds one look layer. Setting ClothingLayer to
 * null empties the preview, which is what the mediator does on clear.
 */
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Looks.Contexts;

namespace Belterex.Catalog.Calsaza.ClothingPreview.Views
{
	public class ClothingPreviewContext : Context
	{
		public LookLayerContext ClothingLayer
		{
			get { return this.clothingLayerProperty.Value; }
			set { this.clothingLayerProperty.Value = value; }
		}

		private readonly Property<LookLayerContext> clothingLayerProperty = new Property<LookLayerContext>();
	}
}
