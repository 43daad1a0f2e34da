/*
 * Lets a view binding flip the context's IsProductInfoVisible flag; it does nothing while no
 * context is set.
 */
namespace Belterex.Catalog.Calsaza.ClothingDetails.Views
{
	using Slash.Unity.DataBind.StrangeIoC;

	public class ClothingDetailsView : DataContextView<ClothingDetailsContext>
	{
		#region Public Methods and Operators

		public void ToggleProductInfo()
		{
			if (this.Context != null)
			{
				this.Context.IsProductInfoVisible = !this.Context.IsProductInfoVisible;
			}
		}

		#endregion
	}
}
