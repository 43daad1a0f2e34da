using System;
using System.Collections.Generic;
using System.Linq;
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;
using Belterex.Catalog.Core.Carts.Models;

namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
	public class ShoppingCartView : DataContextView<ShoppingCartContext>
	{
		#region Nested Types

		[Serializable]
		public class ShoppingCartError
		{
			#region Fields

			public CartError Error;

			public string Message;

			#endregion
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the first configured message for the error. If the list is null or has no entry,
		/// it returns the error's name, so a popup always has text.
		/// </summary>
		public string GetErrorMessage(CartError error)
		{
			ShoppingCartError errorMessage = null == this.ErrorMessages ? null : this.ErrorMessages
				.FirstOrDefault(existingErrorMessage => existingErrorMessage.Error == error);
			return null == errorMessage ? error.ToString() : errorMessage.Message;
		}

		#endregion

		#region Fields

		/// <summary>
		/// Error messages to show in popup for different errors.
		/// </summary>
		[Tooltip("Error messages to show in popup for different errors")]
		public List<ShoppingCartError> ErrorMessages;

		/// <summary>
		/// Message to show as confirmation when shopping cart was sent.
		/// </summary>
		[Tooltip("Message to show as confirmation when shopping cart was sent")]
		public string OrderSentMessage;

		/// <summary>
		/// Message to show while the shopping cart is sent.
		/// </summary>
		[Tooltip("Message to show while the shopping cart is sent")]
		public string WaitMessage;

		#endregion
	}
}
