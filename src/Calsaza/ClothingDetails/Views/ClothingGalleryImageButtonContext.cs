/*
 * Wraps one gallery image for a selectable button. A binding calls DoSelect, which raises Select
 * with this button context, so a listener can tell which button was pressed and read its Image.
 */
namespace Belterex.Catalog.Calsaza.ClothingDetails.Views
{
	using System;

	using Slash.Unity.DataBind.Core.Data;

	using Belterex.Catalog.Core.Clothings.Contexts;

	public class ClothingGalleryImageButtonContext : Context
	{
		#region Events

		public event Action<ClothingGalleryImageButtonContext> Select;

		#endregion

		#region Fields

		private readonly Property<ClothingGalleryImageContext> imageProperty = new Property<ClothingGalleryImageContext>();

		#endregion

		#region Public Properties

		public ClothingGalleryImageContext Image
		{
			get
			{
				return this.imageProperty.Value;
			}

			set
			{
				this.imageProperty.Value = value;
			}
		}

		#endregion

		#region Public Methods and Operators

		public void DoSelect()
		{
			this.OnSelect();
		}

		#endregion

		#region Methods

		private void OnSelect()
		{
			// Copied to a local so that an unsubscribe cannot turn it null between the check and
			// the call.
			Action<ClothingGalleryImageButtonContext> handler = this.Select;
			if (handler != null)
			{
				handler(this);
			}
		}

		#endregion
	}
}
