/*
 * A message popup for the cart whose text is fixed when it is constructed. DoClose, called by data
 * binding, raises Close so the owner can detach its handler and drop the popup.
 */
using System;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
	public class ShoppingCartPopupContext : Context
	{
		#region Properties

		public string Message { get; private set; }

		#endregion

		#region Events

		public event Action Close;

		#endregion

		#region Constructors

		public ShoppingCartPopupContext(string message)
		{
			this.Message = message;
		}

		#endregion

		#region Private Methods

		private void OnClose()
		{
			Action handler = this.Close;
			if (handler != null)
			{
				handler();
			}
		}

		#endregion

		#region Internal Methods [called by data-binding]

		public void DoClose()
		{
			this.OnClose();
		}

		#endregion
	}
}
