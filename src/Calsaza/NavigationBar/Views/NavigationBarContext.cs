/*
 * Bindable state and commands of the navigation bar. It holds five flags for what is shown or
 * visible, each starting false, and three events raised by DoAddToCart, DoToggleCategorySelection
 * and DoToggleOutfitMenu. The context only relays these events and holds the flags; whoever
 * subscribes decides what adding or toggling does.
 */
using Slash.Unity.DataBind.Core.Data;
using System;

namespace Belterex.Catalog.Calsaza.NavigationBar.Views
{
	public class NavigationBarContext : Context
	{
		#region Public events

		public event Action AddToCart;

		public event Action ToggleCategorySelection;

		public event Action ToggleOutfitMenu;

		#endregion

		#region Private fields

		private readonly Property<bool> isCategorySelectionVisibleProperty = new Property<bool>();

		private readonly Property<bool> isOutfitMenuVisibleProperty = new Property<bool>();

		private readonly Property<bool> showCatalogButtonProperty = new Property<bool>();

		private readonly Property<bool> showOutfitMenuButtonProperty = new Property<bool>();

		private readonly Property<bool> showAddToCartButtonProperty = new Property<bool>();

		#endregion

		#region Public properties

		public bool IsCategorySelectionVisible
		{
			get { return this.isCategorySelectionVisibleProperty.Value; }
			set { this.isCategorySelectionVisibleProperty.Value = value; }
		}

		public bool IsOutfitMenuVisible
		{
			get { return this.isOutfitMenuVisibleProperty.Value; }
			set { this.isOutfitMenuVisibleProperty.Value = value; }
		}

		public bool ShowAddToCartButton
		{
			get { return this.showAddToCartButtonProperty.Value; }
			set { this.showAddToCartButtonProperty.Value = value; }
		}

		public bool ShowCatalogButton
		{
			get { return this.showCatalogButtonProperty.Value; }
			set { this.showCatalogButtonProperty.Value = value; }
		}

		public bool ShowOutfitMenuButton
		{
			get { return this.showOutfitMenuButtonProperty.Value; }
			set { this.showOutfitMenuButtonProperty.Value = value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Each Do method raises its event; with no subscriber, nothing happens.
		/// </summary>
		public void DoAddToCart()
		{
			this.OnAddToCart();
		}

		public void DoToggleCategorySelection()
		{
			this.OnToggleCategorySelection();
		}

		public void DoToggleOutfitMenu()
		{
			this.OnToggleOutfitMenu();
		}

		#endregion

		#region Private methods

		private void OnAddToCart()
		{
			// The event is read into a local once so the null check and the call use the same
			// delegate list.
			var addToCart = this.AddToCart;
			if (addToCart != null)
			{
				addToCart();
			}
		}

		private void OnToggleCategorySelection()
		{
			var toggleCategorySelection = this.ToggleCategorySelection;
			if (toggleCategorySelection != null)
			{
				toggleCategorySelection();
			}
		}

		private void OnToggleOutfitMenu()
		{
			var toggleOutfitMenu = this.ToggleOutfitMenu;
			if (toggleOutfitMenu != null)
			{
				toggleOutfitMenu();
			}
		}
		#endregion
	}
}
