/*
 * Provides the layer stack's scene component: it can close every color bar, and it toggles a
 * closer object that is active exactly while any bar is open. It listens to the context's
 * IsAnyColorSelectionOpen by name, from registration until unregistration.
 */
namespace Belterex.Catalog.Calsaza.LayerStack.Views {
    using Slash.Unity.DataBind.StrangeIoC;
    using UnityEngine;

    public class LayerStackView : DataContextView<LayerStackContext> {
        #region Fields

        public GameObject ColorSelectionCloser;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Does nothing before a context is assigned. Otherwise it asks each button's color
        /// selection to close its bar.
        /// </summary>
        public void CloseAllColorSelectionBars() {
            if (this.Context == null) {
                return;
            }

            foreach (LayerButtonContext layerButton in this.Context.LayerButtons) {
                layerButton.ClothingColorSelection.DoCloseBar();
            }
        }

        #endregion

        #region Methods

        protected override void RegisterContext(LayerStackContext context) {
            base.RegisterContext(context);

            // The listener is keyed by property name, so this string must match the context's
            // property IsAnyColorSelectionOpen.
            context.RegisterListener("IsAnyColorSelectionOpen", this.OnIsAnyColorSelectionOpenChanged);
        }

        protected override void UnregisterContext(LayerStackContext context) {
            base.UnregisterContext(context);

            context.RemoveListener("IsAnyColorSelectionOpen", this.OnIsAnyColorSelectionOpenChanged);
        }

        /// <summary>
        /// The passed value is ignored, and the current flag is read from the context instead.
        /// </summary>
        private void OnIsAnyColorSelectionOpenChanged(object newValue) {
            if (this.ColorSelectionCloser != null) {
                this.ColorSelectionCloser.SetActive(this.Context.IsAnyColorSelectionOpen);
            }
        }

        #endregion
    }
}
