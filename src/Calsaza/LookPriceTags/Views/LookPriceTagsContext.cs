/*
 * Bindable state of the price tag overlay. It holds the list of tags that LookPriceTagsView fills
 * and two flags: IsVisible, set by signal, and ShowPriceTags, flipped by the toggle event.
 */
using Slash.Unity.DataBind.Core.Data;
using System;
using Belterex.Catalog.Core.Clothings.Contexts;

namespace Belterex.Catalog.Calsaza.LookPriceTags.Views
{
	public class LookPriceTagsContext : Context
	{
		private readonly Property<bool> isVisibleProperty = new Property<bool>();

		/// <summary>
		/// The same instance lasts for the context's whole life; the view adds and removes tags in
		/// it directly.
		/// </summary>
		private readonly Collection<LookPriceTagContext> priceTags = new Collection<LookPriceTagContext>();

		/// <summary>
		/// Starts false; each toggle flips it.
		/// </summary>
		private readonly Property<bool> showPriceTagsProperty = new Property<bool>();

		public bool IsVisible
		{
			get { return this.isVisibleProperty.Value; }
			set { this.isVisibleProperty.Value = value; }
		}

		public Collection<LookPriceTagContext> PriceTags
		{
			get { return this.priceTags; }
		}

		public bool ShowPriceTags
		{
			get { return this.showPriceTagsProperty.Value; }
			set { this.showPriceTagsProperty.Value = value; }
		}

		public void DoTogglePriceTags()
		{
			this.OnTogglePriceTags();
		}

		public event Action TogglePriceTags;

		private void OnTogglePriceTags()
		{
			Action togglePriceTags = this.TogglePriceTags;
			if (togglePriceTags != null)
			{
				togglePriceTags();
			}
		}
	}
}
