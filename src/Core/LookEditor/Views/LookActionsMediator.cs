/*
 * Connects the look action panel to the rest of the app through signals. Registering a context
 * subscribes to its four action events and fills the saved-look list. Editing-look and saved-looks
 * signals, added in OnRegister and removed in OnRemove, then keep the context's current look and
 * list up to date. User actions are forwarded as like, load, save and share signals.
 */
using System.Linq;
using Slash.Unity.DataBind.StrangeIoC;
using strange.extensions.injector;
using UnityEngine;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.LookShot.Signals;

namespace Belterex.Catalog.Core.LookEditor.Views {
	public class LookActionsMediator : DataContextMediator<LookActionsView, LookActionsContext> {
		[Inject]
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public LikeLookSignal LikeLookSignal { get; set; }

		[Inject]
		public LoadLookSignal LoadLookSignal { get; set; }

		[Inject]
		public LookContextService LookContextService { get; set; }

		[Inject]
		public LookService LookService { get; set; }

		[Inject]
		public SavedLooksChangedSignal SavedLooksChangedSignal { get; set; }

		[Inject]
		public SaveLookSignal SaveLookSignal { get; set; }

		[Inject]
		public ShareLookSignal ShareLookSignal { get; set; }

		public override void OnRegister() {
			base.OnRegister();
			this.EditingLookChangedSignal.AddListener(this.OnEditingLookChanged);
			this.SavedLooksChangedSignal.AddListener(this.OnSavedLooksChanged);
		}

		public override void OnRemove() {
			base.OnRemove();
			this.EditingLookChangedSignal.RemoveListener(this.OnEditingLookChanged);
			this.SavedLooksChangedSignal.RemoveListener(this.OnSavedLooksChanged);
		}

		protected override void RegisterContext(LookActionsContext context) {
			context.SaveLook += this.OnSaveLook;
			context.LoadLook += this.OnLoadLook;
			context.LikeLook += this.OnLikeLook;
			context.ShareLook += this.OnShareLook;

			this.UpdateLooks();
		}

		protected override void UnregisterContext(LookActionsContext context) {
			context.SaveLook -= this.OnSaveLook;
			context.LoadLook -= this.OnLoadLook;
			context.LikeLook -= this.OnLikeLook;
			context.ShareLook -= this.OnShareLook;
		}

		private void OnEditingLookChanged(LookContext newEditingLook) {
			// The signal can fire while no context is registered, so the update is dropped in that
			// case; the look then stays unset until the next change.
			if (this.Context != null) this.Context.Look = newEditingLook;
		}

		private void OnLikeLook() {
			// Liking needs the look's id, so with no look loaded only a warning is logged and no
			// signal is sent.
			if (this.Context.Look == null) {
				Debug.LogWarningFormat("No look loaded, can't like");
				return;
			}

			this.LikeLookSignal.Dispatch(this.Context.Look.Id);
		}

		private void OnLoadLook(LookContext look) {
			this.LoadLookSignal.Dispatch(new LoadLookParams {Look = look});
		}

		private void OnSavedLooksChanged() {
			this.UpdateLooks();
		}

		private void OnSaveLook() {
			this.SaveLookSignal.Dispatch();
		}

		private void OnShareLook() {
			// The screenshot is taken from the view's capture component at the moment share is
			// requested and is sent with the signal.
			this.ShareLookSignal.Dispatch(this.View.LookShotCapture.TakeShot());
		}

		private void UpdateLooks() {
			if (this.Context == null) return;

			// Rebuilds the list from scratch by emptying the bound collection and re-adding each
			// look's context with a name and an asset. Looks without a context are logged and
			// skipped, but i still counts them, so visualizations are matched by position in the
			// service's list. For example, with no visualization at index 2, the third look is
			// named "Look " plus its id and gets an empty asset.
			var looks = this.LookService.GetLooks().ToList();
			this.Context.Looks.Clear();
			for (var i = 0; i < looks.Count; i++) {
				var look = looks[i];

				var lookContext = this.LookContextService.GetContext(look.Id);
				if (lookContext == null) {
					Debug.LogErrorFormat("No context found for look {0}", look.Id);
					continue;
				}

				var visualization = this.View.GetLookVisualization(i);
				lookContext.Name = visualization == null ? "Look " + look.Id : visualization.Name;
				lookContext.Asset = visualization == null ? string.Empty : visualization.Asset;
				this.Context.Looks.Add(lookContext);
			}
		}
	}
}
