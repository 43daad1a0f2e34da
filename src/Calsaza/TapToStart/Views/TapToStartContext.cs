using System;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Calsaza.TapToStart.Views {
	public class TapToStartContext : Context {
		public event Action Continue;

		/// <summary>
		/// Invoked from the UI through data binding when the screen is tapped.
		/// </summary>
		public void DoContinue() {
			this.Continue?.Invoke();
		}
	}
}
