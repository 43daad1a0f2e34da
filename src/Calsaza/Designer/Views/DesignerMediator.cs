/*
 * Connects DesignerContext to the application's signals in both directions. RegisterContext seeds
 * the current look from ClothingSelectionService and the fullscreen state from Unity's
 * Screen.fullScreen. It then hooks the context's share, tuck and fullscreen events so each
 * dispatches a signal. It also listens for the editing-look, fullscreen and visibility signals
 * that write back into the context. UnregisterContext removes the same handlers and listeners, and
 * the two lists must stay in step or signals would keep updating a context that is no longer
 * bound.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Sharing.Commands;
using Belterex.Catalog.Calsaza.Application.Commands;
using Belterex.Catalog.Calsaza.Application.Events;
using Belterex.Catalog.Calsaza.Designer.Signals;
using Belterex.Catalog.Calsaza.OutfitMenu.Signals;
using Belterex.Catalog.Calsaza.Sharing.Signals;
using Belterex.Catalog.Core.Tuck.Commands;

namespace Belterex.Catalog.Calsaza.Designer.Views
{
    public class DesignerMediator : DataContextMediator<DesignerView, DesignerContext>
    {
        #region Injected

        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

        [Inject]
        public EnableFullscreenSignal EnableFullscreenSignal { get; set; }

        [Inject]
        public FullscreenChangedSignal FullscreenChangedSignal { get; set; }

        [Inject]
        public SetLookActionsVisibilitySignal SetLookActionsVisibilitySignal { get; set; }

        [Inject]
        public SetShareButtonVisibilitySignal SetShareButtonVisibilitySignal { get; set; }

        [Inject]
        public ShareEditingLookSignal ShareEditingLookSignal { get; set; }

        [Inject]
        public ToggleFullscreenSignal ToggleFullscreenSignal { get; set; }

        [Inject]
        public ToggleTuckSignal ToggleTuckSignal { get; set; }
        #endregion

        #region DataContextMediator



        protected override void RegisterContext(DesignerContext context)
        {
            base.RegisterContext(context);

            // Seeds the current look and fullscreen state because their signals only report later changes.
            context.Look = this.ClothingSelectionService.Look;
            // Reads Unity's current fullscreen flag, because FullscreenChangedSignal only reports
            // later changes.
            context.IsFullscreenEnabled = UnityEngine.Screen.fullScreen;
            context.ShareButton.ShareLook += this.OnShareLook;
            context.ToggleTuckButton.Toggle += this.OnToggleTuck;
            context.ToggleFullscreen += this.OnToggleFullscreen;

            // Listeners are added after seeding, so a later signal overwrites the seeded values
            // instead of being overwritten by them.
            this.EditingLookChangedSignal.AddListener(this.OnEditingLookChanged);
            this.FullscreenChangedSignal.AddListener(this.OnFullscreenChanged);

            this.SetLookActionsVisibilitySignal.AddListener(this.OnSetLookActionsVisibility);
            this.SetShareButtonVisibilitySignal.AddListener(this.OnSetShareButtonVisibility);
        }

        protected override void UnregisterContext(DesignerContext context)
        {
            base.UnregisterContext(context);

            context.ShareButton.ShareLook -= this.OnShareLook;
            context.ToggleTuckButton.Toggle -= this.OnToggleTuck;
            context.ToggleFullscreen -= this.OnToggleFullscreen;

            this.EditingLookChangedSignal.RemoveListener(this.OnEditingLookChanged);
            this.FullscreenChangedSignal.RemoveListener(this.OnFullscreenChanged);

            this.SetLookActionsVisibilitySignal.RemoveListener(this.OnSetLookActionsVisibility);
            this.SetShareButtonVisibilitySignal.RemoveListener(this.OnSetShareButtonVisibility);
        }


        #endregion

        #region Methods

        private void OnEditingLookChanged(LookContext newLook)
        {
            // The new look goes into the context, whose ValueChanged handler also hands it to the
            // share button.
            this.Context.Look = newLook;
        }

        private void OnFullscreenChanged(bool isFullscreenEnabled)
        {
            this.Context.IsFullscreenEnabled = isFullscreenEnabled;
        }

        private void OnSetLookActionsVisibility(bool isVisible)
        {
            this.Context.AreLookActionsVisible = isVisible;
        }

        private void OnSetShareButtonVisibility(bool isVisible)
        {
            // Visibility is written onto the share button's own context rather than onto a
            // DesignerContext property.
            this.Context.ShareButton.IsVisible = isVisible;
        }

        private void OnShareLook()
        {
            // Dispatched without arguments; the context's Look is not passed along with the
            // request.
            this.ShareEditingLookSignal.Dispatch();
        }

        private void OnToggleFullscreen()
        {
            // Only requests the toggle. The context's IsFullscreenEnabled changes once
            // FullscreenChangedSignal reports the new state back.
            this.ToggleFullscreenSignal.Dispatch();
        }

        private void OnToggleTuck()
        {
            this.ToggleTuckSignal.Dispatch();
        }
        #endregion
    }

}
