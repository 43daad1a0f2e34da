/*
 * Connects the cart view's context to the application's cart and signals. On registration it
 * builds the context from the cart's client data, then listens for the context's remove, send and
 * close events and for the open-cart and item-removed signals. Opening rebuilds the rows from the
 * cart and loads thumbnails asynchronously. A remove request is only forwarded as a signal, and
 * rows leave the list in the item-removed handler. Sending shows a wait overlay, then on success
 * or error shows a popup and hides the overlay.
 */
using System.Linq;
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;
using Belterex.Catalog.Core.Carts.Models;
using Belterex.Catalog.Core.Carts.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Calsaza.Application.Data;
using Belterex.Catalog.Calsaza.ShoppingCart.Signals;
using Belterex.Catalog.Calsaza.WaitOverlay.Signals;

namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
	public class ShoppingCartMediator : DataContextMediator<ShoppingCartView, ShoppingCartContext>
	{
		#region Properties

		[Inject]
		public Cart Cart { get; set; }

		[Inject]
		public CartItemRemovedSignal CartItemRemovedSignal { get; set; }

		[Inject]
		public ClearCartSignal ClearCartSignal { get; set; }

		[Inject]
		public ClothingAssetBundleService ClothingAssetBundleService { get; set; }

		[Inject]
		public ClothingContextService ClothingContextService { get; set; }

		[Inject]
		public HideWaitOverlaySignal HideWaitOverlaySignal { get; set; }

		[Inject]
		public OpenShoppingCartSignal OpenShoppingCartSignal { get; set; }

		[Inject]
		public RemoveItemFromCartSignal RemoveItemFromCartSignal { get; set; }

		[Inject]
		public SendCartSignal SendCartSignal { get; set; }

		[Inject]
		public ShowWaitOverlaySignal ShowWaitOverlaySignal { get; set; }

		#endregion

		#region Public Methods

		public override void OnRegister()
		{
			base.OnRegister();

			this.Context = new ShoppingCartContext(this.Cart.ClientData);
		}

		#endregion

		#region Protected Methods

		protected override void RegisterContext(ShoppingCartContext context)
		{
			context.RemoveItem += this.OnRemoveItem;
			context.Send += this.OnSend;
			context.Close += this.OnClose;

			this.OpenShoppingCartSignal.AddListener(this.OnOpen);
			this.CartItemRemovedSignal.AddListener(this.OnCartItemRemoved);
		}

		protected override void UnregisterContext(ShoppingCartContext context)
		{
			context.RemoveItem -= this.OnRemoveItem;
			context.Send -= this.OnSend;
			context.Close -= this.OnClose;

			this.OpenShoppingCartSignal.RemoveListener(this.OnOpen);
			this.CartItemRemovedSignal.RemoveListener(this.OnCartItemRemoved);
		}

		#endregion

		#region Private Methods

		private void OnCartItemRemoved(CartItem cartItem)
		{
			// Rows are matched to the removed cart item by reference; if none matches, the list is
			// left unchanged.
			ShoppingCartItemContext item = this.Context.Items.FirstOrDefault(context => context.Item == cartItem);
			if (item == null)
			{
				return;
			}

			this.Context.Items.Remove(item);
		}

		private void OnClose()
		{
			// Only hides the cart; its rows stay in the context until the next open clears them.
			this.Context.IsVisible = false;
		}

		private void OnCloseErrorPopup()
		{
			// Detaching before dropping the popup keeps this handler off the discarded popup
			// context.
			this.Context.Popup.Close -= this.OnCloseErrorPopup;
			this.Context.Popup = null;
		}

		private void OnCloseSentPopup()
		{
			this.Context.Popup.Close -= this.OnCloseSentPopup;
			this.Context.Popup = null;
			// The cart is cleared and closed only once the user dismisses the success popup, not
			// as soon as the send succeeds.
			this.ClearCartSignal.Dispatch();
			this.OnClose();
		}

		private void OnOpen()
		{
			// Rows are cleared and rebuilt on every open, so the list mirrors Cart.Items at that
			// moment; each thumbnail arrives later through the coroutine callback.
			this.Context.Items.Clear();
			foreach (CartItem item in this.Cart.Items)
			{
				ClothingContext clothingContext = this.ClothingContextService.GetContext(item.Identifier);
				ShoppingCartClothingItemContext clothingItem = new ShoppingCartClothingItemContext(clothingContext, item);
				this.StartCoroutine(
					this.ClothingAssetBundleService.LoadClothingThumbnail(
						clothingContext.Config,
						thumbnail =>
						{
							// Runs when loading completes, possibly after the row is already
							// shown; a failure is only logged and leaves the thumbnail unset.
							clothingItem.Thumbnail = new RawPicture(thumbnail.Texture, thumbnail.TextureSize);
						},
						exception =>
						{
							Debug.LogException(exception);
						}
					)
				);
				this.Context.Items.Add(clothingItem);
			}
			this.Context.IsVisible = true;
		}

		private void OnRemoveItem(ShoppingCartItemContext cartItem)
		{
			// The row is not removed here; rows leave the list only in OnCartItemRemoved.
			this.RemoveItemFromCartSignal.Dispatch(cartItem.Item);
		}

		private void OnSend()
		{
			this.ShowWaitOverlaySignal.Dispatch(
				new ShowWaitOverlayParams
				{
					Message = this.View.WaitMessage
				}
			);

			this.SendCartSignal.Dispatch(
				new SendCartParams
				{
					OnSuccess = () =>
					{
						ShoppingCartPopupContext popupContext = new ShoppingCartPopupContext(this.View.OrderSentMessage);
						popupContext.Close += this.OnCloseSentPopup;
						this.Context.Popup = popupContext;
						// In both branches the overlay is hidden only after the popup is set.
						this.HideWaitOverlaySignal.Dispatch();
					},
					OnError = error =>
					{
						Debug.LogFormat("Error sending cart: '{0}'", error);

						// Uses the view's configured message for this error, falling back to the
						// error's name when none is configured.
						string errorMessage = this.View.GetErrorMessage(error);
						ShoppingCartPopupContext popupContext = new ShoppingCartPopupContext(errorMessage);
						popupContext.Close += this.OnCloseErrorPopup;
						this.Context.Popup = popupContext;
						this.HideWaitOverlaySignal.Dispatch();
					}
				}
			);
		}

		#endregion
	}
}
