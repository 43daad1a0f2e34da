/*
 * Selectable color option: it pairs a fixed Color with the selection flag and the change callback
 * that it takes from its base option context.
 */
#region Using

using System;
using UnityEngine;

#endregion

namespace Belterex.Catalog.Calsaza.Filters.Views.Settings
{
	/// <summary>
	///   Context for a single option of <see cref="ColorFilterSettingsContext" />.
	/// </summary>
	public class ColorFilterOptionContext : FilterOptionContext
	{
		#region Constructors and Destructors

		public ColorFilterOptionContext(Color color, Action onSelectedStateChanged) : base(onSelectedStateChanged)
		{
			this.Color = color;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Set only in the constructor; the color settings context matches options against the
		/// check's colors by this value.
		/// </summary>
		public Color Color { get; private set; }

		#endregion
	}
}
