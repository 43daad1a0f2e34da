/*
 * Lets the debug view's menu action request a thumbnail of the look currently selected in
 * ClothingSelectionService. Nothing is dispatched when no look is selected. The view event is
 * subscribed on register and removed on remove.
 */
using Slash.Unity.StrangeIoC.Views;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Thumbnails.Signals;

namespace Belterex.Catalog.Core.Thumbnails.Diagnostics {
    public class LookThumbnailDebugMediator : Mediator<LookThumbnailDebugView> {
        [Inject] public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject] public CreateLookThumbnailSignal CreateLookThumbnailSignal { get; set; }

        public override void OnRegister() {
            base.OnRegister();

            this.View.CreateLookThumbnail += this.OnCreateLookThumbnail;
        }

        public override void OnRemove() {
            base.OnRemove();

            this.View.CreateLookThumbnail -= this.OnCreateLookThumbnail;
        }

        void OnCreateLookThumbnail() {
            var look = this.ClothingSelectionService.Look;
            if (look == null) {
                return;
            }

            this.CreateLookThumbnailSignal.Dispatch(look);
        }
    }
}
