/*
 * Adapts clothing selection to the generic product selection UI. When the clothing list changes,
 * it wraps each clothing in a product button, starts one thumbnail load per button and asks
 * product selection to show the buttons under the clothing product type. Picks and reload requests
 * come back as untyped objects. Only ClothingContext objects are handled: a pick is stored in the
 * model and rebroadcast, and a reload starts that button's thumbnail load again.
 */
using Slash.Unity.StrangeIoC.Coroutines;
using Slash.Unity.StrangeIoC.Configs;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Calsaza.ProductSelection.Signals;
using Belterex.Catalog.Calsaza.ProductSelection.Views;
using Belterex.Catalog.Calsaza.ClothingSelection.Models;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Calsaza.Application.Data;

namespace Belterex.Catalog.Calsaza.ClothingSelection.Bridges
{
	public class ClothingSelectionProductSelectionBridge : StrangeBridge
	{
		/// <summary>
		/// The product type tag sent with the buttons; the designer bridge compares against it to
		/// tell whether product selection is showing clothing.
		/// </summary>
		public const string ClothingProductType = "clothing";

		[Inject]
		public ClothingAssetBundleService ClothingAssetBundleService { get; set; }

		[Inject]
		public ClothingsChangedSignal ClothingsChangedSignal { get; set; }

		[Inject]
		public ClothingSelectedSignal ClothingSelectedSignal { get; set; }

		[Inject]
		public ClothingSelectionModel ClothingSelectionModel { get; set; }

		[Inject]
		public ICoroutineRunner CoroutineRunner { get; set; }

		[Inject]
		public ProductSelectedSignal ProductSelectedSignal { get; set; }

		[Inject]
		public ReloadProductSignal ReloadProductSignal { get; set; }

		[Inject]
		public ShowProductSelectionSignal ShowProductSelectionSignal { get; set; }

		protected override void Deinit()
		{
			this.ClothingsChangedSignal.RemoveListener(this.OnShowClothingSelection);
			this.ProductSelectedSignal.RemoveListener(this.OnProductSelected);
			this.ReloadProductSignal.RemoveListener(this.OnReloadProduct);
		}

		protected override void Init()
		{
			this.ClothingsChangedSignal.AddListener(this.OnShowClothingSelection);
			this.ProductSelectedSignal.AddListener(this.OnProductSelected);
			this.ReloadProductSignal.AddListener(this.OnReloadProduct);
		}

		/// <summary>
		/// The method has no yield and returns the service's enumerator, so the loading flags are
		/// set as soon as it is called, before the coroutine runs. On success the texture becomes
		/// the button's thumbnail; on failure the failed flag is set. Both paths clear IsLoading.
		/// </summary>
		private IEnumerator LoadClothingThumbnail(ClothingContext clothing, ProductSelectionButtonContext productSelectionButton)
		{
			productSelectionButton.IsLoading = true;
			productSelectionButton.HasLoadingFailed = false;

			return this.ClothingAssetBundleService.LoadClothingThumbnail(clothing.Config,
				thumbnail =>
				{
					productSelectionButton.Thumbnail = new RawPicture(thumbnail.Texture, thumbnail.TextureSize);
					productSelectionButton.IsLoading = false;
				}, exception =>
				{
					productSelectionButton.HasLoadingFailed = true;
					productSelectionButton.IsLoading = false;
				});
		}

		/// <summary>
		/// Objects that are not ClothingContext belong to other product types and are ignored.
		/// </summary>
		private void OnProductSelected(object product)
		{
			var clothing = product as ClothingContext;
			if (clothing == null) return;

			// The model is updated before the dispatch, so listeners of ClothingSelectedSignal
			// already see the new selection in the model.
			this.ClothingSelectionModel.SelectedClothing = clothing;
			this.ClothingSelectedSignal.Dispatch(clothing);
		}

		private void OnReloadProduct(ProductSelectionButtonContext productSelectionButton, object product)
		{
			var clothing = product as ClothingContext;
			if (clothing == null) return;

			this.CoroutineRunner.StartCoroutine(this.LoadClothingThumbnail(clothing, productSelectionButton));
		}

		/// <summary>
		/// updateOnly is inverted into ReplaceProductType. For example,
		/// UpdateClothingSelectionCommand passes true, which gives false, and
		/// OpenClothingSelectionCommand passes false, which gives true.
		/// </summary>
		private void OnShowClothingSelection(IEnumerable<ClothingContext> clothings, bool updateOnly)
		{
			var productSelectionButtons = new List<ProductSelectionButtonContext>();
			foreach (var clothing in clothings)
			{
				// Buttons are rebuilt on every change, so each refresh starts a new thumbnail load
				// for every clothing.
				var productSelectionButton = new ProductSelectionButtonContext(clothing);
				productSelectionButtons.Add(productSelectionButton);

				this.CoroutineRunner.StartCoroutine(this.LoadClothingThumbnail(clothing, productSelectionButton));
			}

			this.ShowProductSelectionSignal.Dispatch(new ShowProductSelectionParams
			{
				ProductType = ClothingProductType,
				Products = productSelectionButtons,
				ReplaceProductType = !updateOnly,
			});
		}
	}
}
