using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.Shuffling.Views
{
	/// <summary>
	/// Holds the designer-set text for the shuffle wait overlay.
	/// </summary>
	public class ShuffleButtonView : DataContextView<ShuffleButtonContext>
	{
		#region Fields

		/// <summary>
		/// Message to show while random look is created.
		/// </summary>
		[Tooltip("Message to show while random look is created")]
		public string WaitForRandomLookMessage;

		#endregion
	}
}
