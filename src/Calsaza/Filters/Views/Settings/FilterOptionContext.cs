/*
 * Base for a selectable filter option: it holds a bindable selection flag and calls the action
 * given to its constructor whenever that flag's property reports a change, which is how a settings
 * context learns about a click on one of its options.
 */
#region Using

using System;
using Slash.Unity.DataBind.Core.Data;

#endregion

namespace Belterex.Catalog.Calsaza.Filters.Views.Settings
{
	/// <summary>
	/// Context for a option of <see cref="FilterSettingsContext"/>.
	/// </summary>
	public class FilterOptionContext : Context
	{
		#region Fields

		private readonly Action onSelectedStateChanged;

		private readonly Property<bool> isSelectedProperty = new Property<bool>();

		#endregion

		#region Constructors and Destructors

		public FilterOptionContext(Action onSelectedStateChanged)
		{
			// The callback may be null; OnSelectedStateChanged checks for null before calling it.
			this.onSelectedStateChanged = onSelectedStateChanged;
			this.isSelectedProperty.ValueChanged += this.OnSelectedStateChanged;
		}

		#endregion

		#region Public Properties

		public bool IsSelected
		{
			get
			{
				return this.isSelectedProperty.Value;
			}

			set
			{
				this.isSelectedProperty.Value = value;
			}
		}

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Flips the selection through the property, so the change callback runs just as it would
		/// for a direct assignment.
		/// </summary>
		public void ToggleSelectedState()
		{
			this.IsSelected = !this.IsSelected;
		}

		#endregion

		#region Methods

		private void OnSelectedStateChanged()
		{
			Action handler = this.onSelectedStateChanged;

			if (handler != null)
			{
				handler();
			}
		}

		#endregion
	}
}
