/*
 * On Start, fills a product selection context with buttons built from clothing assets assigned in
 * the inspector and hands it to a context holder. Signals, commands and bridges are not involved.
 */
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Calsaza.ProductSelection.Views;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Views
{
	public class DummyClothingSelectionContextInitializer : MonoBehaviour
	{
		public Clothing[] Clothings;

		public ContextHolder ContextHolder;

		public void Start()
		{
			var clothingSelectionContext = new ProductSelectionContext();

			foreach (var clothing in this.Clothings)
			{
				// Each button wraps a new clothing context built from the asset's metadata, with
				// Config set to the asset itself.
				clothingSelectionContext.Buttons.Add(new ClothingSelectionButtonContext(new ClothingContext(clothing.MetaData)
				{
					Config = clothing,
				}));
			}

			this.ContextHolder.Context = clothingSelectionContext;
		}
	}
}
