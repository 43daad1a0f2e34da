/*
 * Selectable material option: it pairs a fixed material string with the selection flag and the
 * change callback that it takes from its base option context.
 */
#region Using

using System;

#endregion

namespace Belterex.Catalog.Calsaza.Filters.Views.Settings
{
	/// <summary>
	///   Context for a single option of <see cref="MaterialFilterSettingsContext" />.
	/// </summary>
	public class MaterialFilterOptionContext : FilterOptionContext
	{
		#region Constructors and Destructors

		public MaterialFilterOptionContext(string material, Action onSelectedStateChanged) : base(onSelectedStateChanged)
		{
			this.Material = material;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Set only in the constructor; the material settings context matches options against the
		/// check's materials by this value.
		/// </summary>
		public string Material { get; private set; }

		#endregion
	}
}
