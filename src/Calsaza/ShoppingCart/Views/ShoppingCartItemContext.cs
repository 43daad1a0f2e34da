/*
 * Abstract base for one row in the cart view, pairing a required, non-null cart item with a price
 * that subclasses supply. DoRemove, invoked by data binding, raises Remove with the row itself, so
 * a single listener can tell which row asked to be removed.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Carts.Models;

namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
	public abstract class ShoppingCartItemContext : Context
	{
		#region Properties

		public CartItem Item { get; private set; }

		public abstract float Price { get; }

		#endregion

		#region Events

		public event Action<ShoppingCartItemContext> Remove;

		#endregion

		#region Constructors

		protected ShoppingCartItemContext(CartItem item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			this.Item = item;
		}

		#endregion

		#region Private Methods

		private void OnRemove()
		{
			Action<ShoppingCartItemContext> handler = this.Remove;
			if (handler != null)
			{
				handler(this);
			}
		}

		#endregion

		#region Internal Methods [called by data-binding]

		public void DoRemove()
		{
			this.OnRemove();
		}

		#endregion
	}
}
