/*
 * While the context is registered, listens to its Continue event and runs the injected OnContinue
 * callback once per mediator. The isContinued flag drops every later tap.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Calsaza.TapToStart.Configs;

namespace Belterex.Catalog.Calsaza.TapToStart.Views {
	/// <summary>
	/// Hands the first tap on to the module's callback; later taps are ignored.
	/// </summary>
	public class TapToStartMediator : DataContextMediator<TapToStartView, TapToStartContext> {
		private bool isContinued;

		[Inject]
		public TapToStartModule.Settings Settings { get; set; }

		protected override void RegisterContext(TapToStartContext context) {
			base.RegisterContext(context);

			context.Continue += this.OnContinue;
		}

		protected override void UnregisterContext(TapToStartContext context) {
			base.UnregisterContext(context);

			context.Continue -= this.OnContinue;
		}

		private void OnContinue() {
			if (this.isContinued) {
				return;
			}

			// Set before the callback runs, so a tap raised from inside the callback is dropped
			// too; a null callback still uses up the first tap.
			this.isContinued = true;
			this.Settings.OnContinue?.Invoke();
		}
	}
}
