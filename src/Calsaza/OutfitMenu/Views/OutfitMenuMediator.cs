/*
 * Connects the outfit menu view to the menu model and to the look being edited. OnRegister creates
 * the context with the model's visibility, and RegisterContext subscribes to the context's events
 * and to the visibility and editing-look signals. Clear look and show bookmarks dispatch their own
 * signal and then close the menu, and cancel only closes it. Closing goes through
 * SetOutfitMenuVisibilitySignal, and the resulting changed signal updates the context's IsVisible.
 */
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Calsaza.Bookmarks.Signals;
using Belterex.Catalog.Calsaza.OutfitMenu.Models;
using Belterex.Catalog.Calsaza.OutfitMenu.Signals;
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.OutfitMenu.Views {

	public class OutfitMenuMediator : DataContextMediator<OutfitMenuView, OutfitMenuContext> {
		#region Properties

		[Inject] 
		public ClearLookSignal ClearLookSignal { get; set; }

		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject] 
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public OutfitMenuModel OutfitMenuModel { get; set; }

		[Inject]
		public OutfitMenuVisibilityChangedSignal OutfitMenuVisibilityChangedSignal { get; set; }

		[Inject]
		public SetOutfitMenuVisibilitySignal SetOutfitMenuVisibilitySignal { get; set; }

		[Inject]
		public ShowBookmarkSelectionSignal ShowBookmarkSelectionSignal { get; set; }
		#endregion


		#region Methods

		public override void OnRegister() {
			base.OnRegister();

			// The new context starts with the model's current visibility, so a menu that is
			// already open starts out shown.
			this.Context = new OutfitMenuContext {
				IsVisible = this.OutfitMenuModel.IsVisible
			};
		}

		protected override void RegisterContext(OutfitMenuContext context) {
			base.RegisterContext(context);

			context.ClearLook += this.OnClearLook;
			context.ShowBookmarks += this.OnShowBookmarks;
			context.Cancel += this.OnCancel;

			OutfitMenuVisibilityChangedSignal.AddListener(this.OnOutfitMenuVisibilityChanged);
			EditingLookChangedSignal.AddListener(this.OnEditingLookChanged);

			// Fills EditingLook from the service right away, because EditingLookChangedSignal only
			// reports later changes.
			this.UpdateEditingLook();
		}

		protected override void UnregisterContext(OutfitMenuContext context) {
			base.UnregisterContext(context);

			context.ClearLook -= this.OnClearLook;
			context.ShowBookmarks -= this.OnShowBookmarks;
			context.Cancel -= this.OnCancel;

			OutfitMenuVisibilityChangedSignal.RemoveListener(this.OnOutfitMenuVisibilityChanged);
			EditingLookChangedSignal.RemoveListener(this.OnEditingLookChanged);
		}

		private void Close() {
			this.SetOutfitMenuVisibilitySignal.Dispatch(false);
		}

		private void OnCancel() {
			this.Close();
		}

		private void OnClearLook() {
			this.ClearLookSignal.Dispatch();
			// The clear signal is dispatched before the close request.
			this.Close();
		}

		private void OnEditingLookChanged(LookContext editingLook) {
			this.UpdateEditingLook();
		}

		private void OnOutfitMenuVisibilityChanged(bool isVisible) {
			this.Context.IsVisible = isVisible;
		}

		private void OnShowBookmarks() {
			this.ShowBookmarkSelectionSignal.Dispatch();
			this.Close();
		}

		private void UpdateEditingLook() {
			// Assigning EditingLook also points the context's clothings observer at the new look,
			// so CanClearLook follows that look's collection.
			this.Context.EditingLook = ClothingSelectionService.Look;
		}
		#endregion
	}
}
