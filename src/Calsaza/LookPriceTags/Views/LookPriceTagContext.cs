/*
 * Data for one price tag, set once when LookPriceTagsView creates it; these plain properties raise
 * no change notice.
 */
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Clothings.Contexts;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.LookPriceTags.Views
{
	public class LookPriceTagContext : Context
	{
		public ClothingContext Clothing { get; set; }

		public Vector2 Position { get; set; }
	}
}
