/*
 * Builds, removes and clears LookPriceTagContext entries in the context's PriceTags collection.
 */
using Slash.Unity.DataBind.StrangeIoC;
using System.Linq;
using Belterex.Catalog.Core.Clothings.Contexts;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.LookPriceTags.Views
{
	public class LookPriceTagsView : DataContextView<LookPriceTagsContext>
	{
		public void AddPriceTag(ClothingContext clothing)
		{
			var x = 0f;
			// Tags sit at x 0 and y = puppet anchor Y × 1000, so an anchor Y of 0.25 gives (0,
			// 250); clothing and its anchors must not be null.
			Vector2 position = new Vector2(x, clothing.Anchors.PuppetAnchor.Y * 1000);
			var priceTag = new LookPriceTagContext
			{
				Clothing = clothing,
				Position = position
			};
			this.Context.PriceTags.Add(priceTag);
		}

		public void ClearPriceTags()
		{
			this.Context.PriceTags.Clear();
		}

		public void RemovePriceTag(ClothingContext clothing)
		{
			// Only the first tag whose Clothing equals the argument is removed; no match does
			// nothing.
			var priceTag = this.Context.PriceTags.FirstOrDefault(
				(LookPriceTagContext p) => p.Clothing == clothing);
			if (priceTag != null)
			{
				this.Context.PriceTags.Remove(priceTag);
			}
		}
	}
}
