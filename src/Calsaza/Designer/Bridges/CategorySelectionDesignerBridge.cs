/*
 * Ties category selection to the rest of the designer. A selected category is passed to the look
 * editor and, when it is not null, also opens the clothing selection for it; cancellation only
 * logs. While category selection is visible, the price tags, bookmark toggle, look actions and
 * share button are hidden, and they are shown again when it hides. When product selection switches
 * to a type other than clothing, the category is unselected.
 */
using Slash.Unity.StrangeIoC.Configs;
using UnityEngine;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Calsaza.Bookmarks.Signals;
using Belterex.Catalog.Calsaza.CategorySelection.Signals;
using Belterex.Catalog.Calsaza.ClothingSelection.Signals;
using Belterex.Catalog.Calsaza.Designer.Signals;
using Belterex.Catalog.Calsaza.LookPriceTags.Signals;
using Belterex.Catalog.Calsaza.ProductSelection.Signals;
using Belterex.Catalog.Calsaza.Sharing.Signals;
using Belterex.Catalog.Calsaza.ClothingSelection.Bridges;
using Belterex.Catalog.Core.Looks.Signals;

namespace Belterex.Catalog.Calsaza.Designer.Bridges
{
	public class CategorySelectionDesignerBridge : StrangeBridge
	{
		[Inject]
		public CategorySelectedSignal CategorySelectedSignal { get; set; }

		[Inject]
		public ChangeSelectedCategorySignal ChangeSelectedCategorySignal { get; set; }

		[Inject]
		public CategorySelectionCanceledSignal CategorySelectionCanceledSignal { get; set; }

		[Inject]
		public CategorySelectionVisibilityChangedSignal CategorySelectionVisibilityChangedSignal { get; set; }

		[Inject]
		public OpenClothingSelectionForCategorySignal OpenClothingSelectionForCategorySignal { get; set; }

		[Inject]
		public ProductSelectionProductTypeChangedSignal ProductSelectionProductTypeChangedSignal { get; set; }

		[Inject]
		public SetBookmarkToggleButtonVisibilitySignal SetBookmarkToggleButtonVisibilitySignal { get; set; }

		[Inject]
		public SetLookActionsVisibilitySignal SetLookActionsVisibilitySignal { get; set; }

		[Inject]
		public SetPriceTagsVisibilitySignal SetPriceTagsVisibilitySignal { get; set; }

		[Inject]
		public SetShareButtonVisibilitySignal SetShareButtonVisibilitySignal { get; set; }

		[Inject]
		public UnselectCategorySignal UnselectCategorySignal { get; set; }

		protected override void Deinit()
		{
			base.Deinit();
			this.CategorySelectedSignal.RemoveListener(this.OnCategorySelected);
			this.CategorySelectionCanceledSignal.RemoveListener(this.OnCategorySelectionCanceled);
			this.CategorySelectionVisibilityChangedSignal.RemoveListener(this.OnCategorySelectionVisibilityChanged);
			this.ProductSelectionProductTypeChangedSignal.RemoveListener(this.OnProductSelectionProductTypeChanged);
		}

		protected override void Init()
		{
			this.CategorySelectedSignal.AddListener(this.OnCategorySelected);
			this.CategorySelectionCanceledSignal.AddListener(this.OnCategorySelectionCanceled);
			this.CategorySelectionVisibilityChangedSignal.AddListener(this.OnCategorySelectionVisibilityChanged);
			this.ProductSelectionProductTypeChangedSignal.AddListener(this.OnProductSelectionProductTypeChanged);
		}

		private void OnCategorySelected(ClothingCategoryContext selectedCategory)
		{
			// A null category is logged as none, so Name is never read on null.
			Debug.Log("Category selected: " + (selectedCategory == null ? "none" : selectedCategory.Name));
			// The look editor browses the category picked in the catalog menu.
			this.ChangeSelectedCategorySignal.Dispatch(selectedCategory);

			// Null still reaches the look editor above, but opening a clothing selection needs a
			// category, so that step is skipped.
			if (selectedCategory != null)
			{
				this.OpenClothingSelectionForCategorySignal.Dispatch(selectedCategory);
			}
		}

		/// <summary>
		/// Cancellation only logs; the current category and selection are left as they are.
		/// </summary>
		private void OnCategorySelectionCanceled()
		{
			Debug.Log("Category selection canceled");
		}

		/// <summary>
		/// All four signals get the inverted flag, so these overlays show exactly when category
		/// selection is hidden. For example, opening category selection dispatches false to each of
		/// them.
		/// </summary>
		private void OnCategorySelectionVisibilityChanged(bool isCategorySelectionVisible)
		{
			this.SetPriceTagsVisibilitySignal.Dispatch(!isCategorySelectionVisible);
			this.SetBookmarkToggleButtonVisibilitySignal.Dispatch(!isCategorySelectionVisible);
			this.SetLookActionsVisibilitySignal.Dispatch(!isCategorySelectionVisible);
			this.SetShareButtonVisibilitySignal.Dispatch(!isCategorySelectionVisible);
		}

		/// <summary>
		/// The type is compared with the clothing bridge's constant. Switching to any other product
		/// type clears the selected category; switching back to clothing does nothing here.
		/// </summary>
		private void OnProductSelectionProductTypeChanged(string productType)
		{
			if (productType != ClothingSelectionProductSelectionBridge.ClothingProductType)
			{
				this.UnselectCategorySignal.Dispatch();
			}
		}
	}
}
