/*
 * Holds the bindable state of the shopping cart screen: visibility, the item collection, an order
 * form, an optional popup and, on mobile web builds, a screen keyboard. The total price comes from
 * a sum aggregation over each item's Price. A collection observer subscribes to each item's Remove
 * event when the item enters the collection and unsubscribes when it leaves. Removals are relayed
 * through this context's RemoveItem event. Close, Send and RemoveItem carry no logic here; whoever
 * subscribes, such as the mediator, decides what they do.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Foundation.Filters;
using Slash.Unity.DataBind.Foundation.Utils;
using Belterex.Catalog.Core.Carts.Models;
using Belterex.Catalog.Calsaza.ScreenKeyboard.Views;

namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
	public class ShoppingCartContext : Context
	{
		#region Properties

		public bool IsVisible
		{
			get { return this.isVisibleProperty.Value; }
			set { this.isVisibleProperty.Value = value; }
		}

		public Collection<ShoppingCartItemContext> Items
		{
			get { return this.items; }
		}

		public OrderFormContext OrderForm { get; private set; }

		public ShoppingCartPopupContext Popup
		{
			get { return this.popupProperty.Value; }
			set { this.popupProperty.Value = value; }
		}

		public ScreenKeyboardContext ScreenKeyboard { get; private set; }

		/// <summary>
		/// TotalPrice has no setter and is read from the aggregation; for example, items priced
		/// 19.99 and 5.01 give 25.0.
		/// </summary>
		public float TotalPrice
		{
			get { return this.totalPriceProperty.Value; }
		}

		#endregion

		#region Events

		public event Action Close;

		public event Action<ShoppingCartItemContext> RemoveItem;

		public event Action Send;

		#endregion

		#region Constructors

		public ShoppingCartContext(ClientData clientData)
		{
			// Create aggregations.
			this.totalPriceProperty = CollectionAggregation.Sum(this.items, item => item.Price);

			// Register for item events.
			CollectionObserver<ShoppingCartItemContext> observer = new CollectionObserver<ShoppingCartItemContext>();
			// Subscribing on registration and unsubscribing on unregistration means an item taken
			// out of the collection no longer raises RemoveItem through this context.
			observer.RegisterItem += item => { item.Remove += this.OnRemoveItem; };
			observer.UnregisterItem += item => { item.Remove -= this.OnRemoveItem; };
			// Both handlers are attached before Init, so no item registration happens without
			// them.
			observer.Init(this.Items);

			// Create sub-contexts.
			this.OrderForm = new OrderFormContext(clientData);

			// Create screen keyboard for web builds on mobile devices
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WebGLPlayer && UnityEngine.Application.isMobilePlatform) {
				// ScreenKeyboard stays null on every other platform, so bindings and callers must
				// cope with a null keyboard.
				this.ScreenKeyboard = new ScreenKeyboardContext();
			}
		}

		#endregion

		#region Private Methods

		private void OnClose()
		{
			// Copying the delegate to a local before the null check means a handler removed
			// between check and call cannot leave a null to invoke.
			Action handler = this.Close;
			if (handler != null)
			{
				handler();
			}
		}

		private void OnRemoveItem(ShoppingCartItemContext item)
		{
			Action<ShoppingCartItemContext> handler = this.RemoveItem;
			if (handler != null)
			{
				handler(item);
			}
		}

		private void OnSend()
		{
			Action handler = this.Send;
			if (handler != null)
			{
				handler();
			}
		}

		#endregion

		#region Internal Methods [called by data-binding]

		/// <summary>
		/// Only raises Close; hiding the cart is left to the subscriber.
		/// </summary>
		public void DoClose()
		{
			this.OnClose();
		}

		public void DoSend()
		{
			this.OnSend();
		}

		#endregion

		#region Fields

		/// <summary>
		/// Assigned in the constructor because it needs the items collection, whose field
		/// initializer has already run by then.
		/// </summary>
		private readonly CollectionAggregation<ShoppingCartItemContext, float> totalPriceProperty;
		private readonly Property<bool> isVisibleProperty = new Property<bool>();
		private readonly Collection<ShoppingCartItemContext> items = new Collection<ShoppingCartItemContext>();
		private readonly Property<ShoppingCartPopupContext> popupProperty = new Property<ShoppingCartPopupContext>();

		#endregion
	}
}
