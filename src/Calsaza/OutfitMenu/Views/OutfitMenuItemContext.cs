/*
 * A menu entry with a display name; DoSelect invokes the assigned Action, or does nothing when
 * none is set.
 */
using System;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Calsaza.OutfitMenu.Views {

	public class OutfitMenuItemContext : Context {
		#region Properties

		public Action Action { get; set; }

		public string Name { get; set; }
		#endregion


		#region Methods

		public void DoSelect() {
			Action handler = this.Action;
			if (handler != null)
				handler();
		}
		#endregion
	}
}
