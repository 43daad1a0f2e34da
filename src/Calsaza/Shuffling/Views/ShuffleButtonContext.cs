/*
 * Bindable context for the shuffle button: DoShuffle, invoked by data binding, raises the
 * parameterless Shuffle event, which does nothing when no handler is subscribed.
 */
using System;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Calsaza.Shuffling.Views
{
	public class ShuffleButtonContext : Context
	{
		#region Events

		public event Action Shuffle;

		#endregion

		#region Private Methods

		private void OnShuffle()
		{
			Action handler = this.Shuffle;
			if (handler != null)
			{
				handler();
			}
		}

		#endregion

		#region Internal Methods [called by data-binding]

		public void DoShuffle()
		{
			this.OnShuffle();
		}

		#endregion
	}
}
