/*
 * Bindable slideshow state that holds only whether the call to action is shown, wrapped in a
 * data-bind Property so that bound views see changes.
 */
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Calsaza.Slideshow.Views
{
	public class SlideshowContext : Context
	{
		#region Properties

		public bool IsCallToActionVisible
		{
			get { return this.isCallToActionVisibleProperty.Value; }
			set { this.isCallToActionVisibleProperty.Value = value; }
		}

		#endregion

		#region Fields

		private readonly Property<bool> isCallToActionVisibleProperty = new Property<bool>();

		#endregion
	}
}
