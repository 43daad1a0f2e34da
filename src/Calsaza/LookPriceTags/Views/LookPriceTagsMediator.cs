/*
 * Keeps the price tag list in step with the editing look and drives the overlay's flags. A look
 * change rebuilds the whole list, clothing-added and clothing-removed signals add or drop one tag,
 * and a variant change swaps the old variant's tag for the new one. Every tag change goes through
 * LookPriceTagsView. Registration subscribes five signals and the toggle event and marks the
 * overlay visible; unregistration removes the same subscriptions.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Calsaza.LookPriceTags.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.ClothingVariants.Signals;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Looks;

namespace Belterex.Catalog.Calsaza.LookPriceTags.Views
{
	public class LookPriceTagsMediator : DataContextMediator<LookPriceTagsView, LookPriceTagsContext>
	{
		[Inject]
		public ClothingAddedSignal ClothingAddedSignal { get; set; }

		[Inject]
		public ClothingRemovedSignal ClothingRemovedSignal { get; set; }

		[Inject]
		public ClothingVariantChangedSignal ClothingVariantChangedSignal { get; set; }

		[Inject]
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public SetPriceTagsVisibilitySignal SetPriceTagsVisibilitySignal { get; set; }

		protected override void RegisterContext(LookPriceTagsContext context)
		{
			base.RegisterContext(context);
			this.EditingLookChangedSignal.AddListener(this.OnEditingLookChanged);
			this.ClothingAddedSignal.AddListener(this.OnClothingAdded);
			this.ClothingRemovedSignal.AddListener(this.OnClothingRemoved);
			this.ClothingVariantChangedSignal.AddListener(this.OnClothingVariantChanged);
			this.SetPriceTagsVisibilitySignal.AddListener(this.OnSetPriceTagsVisibility);
			context.TogglePriceTags += this.OnTogglePriceTags;
			// Visible by default until SetPriceTagsVisibilitySignal says otherwise; ShowPriceTags
			// keeps its default of false.
			context.IsVisible = true;
		}

		protected override void UnregisterContext(LookPriceTagsContext context)
		{
			base.UnregisterContext(context);
			this.EditingLookChangedSignal.RemoveListener(this.OnEditingLookChanged);
			this.ClothingAddedSignal.RemoveListener(this.OnClothingAdded);
			this.ClothingRemovedSignal.RemoveListener(this.OnClothingRemoved);
			this.ClothingVariantChangedSignal.RemoveListener(this.OnClothingVariantChanged);
			this.SetPriceTagsVisibilitySignal.RemoveListener(this.OnSetPriceTagsVisibility);
			context.TogglePriceTags -= this.OnTogglePriceTags;
		}

		/// <summary>
		/// The look argument is ignored, so the added clothing gets a tag whichever look it belongs
		/// to.
		/// </summary>
		private void OnClothingAdded(LookContext look, ClothingContext clothing)
		{
			this.View.AddPriceTag(clothing);
		}

		private void OnClothingRemoved(LookContext look, ClothingContext clothing)
		{
			this.View.RemovePriceTag(clothing);
		}

		private void OnClothingVariantChanged(ClothingVariantChangedData data)
		{
			// Removes before adding; the new variant's tag goes to the end of the list, not to the
			// old tag's place.
			this.View.RemovePriceTag(data.PreviousClothingVariant);
			this.View.AddPriceTag(data.CurrentClothingVariant);
		}

		private void OnEditingLookChanged(LookContext newLook)
		{
			// Cleared first so no tag of the previous look remains; a null look or a null clothing
			// list leaves the list empty.
			this.View.ClearPriceTags();
			if (newLook != null && newLook.Clothings != null)
			{
				foreach (var clothing in newLook.Clothings)
				{
					this.View.AddPriceTag(clothing);
				}
			}
		}

		private void OnSetPriceTagsVisibility(bool isVisible)
		{
			this.Context.IsVisible = isVisible;
		}

		private void OnTogglePriceTags()
		{
			this.Context.ShowPriceTags = !this.Context.ShowPriceTags;
		}
	}
}
