/*
 * Coordinates the color-selection bar and the remove control inside one layer button, so they are
 * not offered at the same time. The two child views' events are subscribed in OnEnable and
 * released in OnDisable. The remove control is hidden while the color bar is open, or once the bar
 * has been dragged past a threshold. The color selection is disabled while the user is considering
 * removal.
 */
namespace Belterex.Catalog.Calsaza.LayerStack.Views {
    using Slash.Unity.DataBind.StrangeIoC;
    using System;
    using UnityEngine;
    using Belterex.Catalog.Calsaza.ClothingColorSelection.Views;

    public class LayerButtonView : DataContextView<LayerButtonContext> {
        #region Fields

        public ClothingColorSelectionView ColorSelection;

        /// <summary>
        /// This fraction of the bar's travel counts as dragged out. With the default 0.1, a
        /// BarPositionRatio of 0.15 hides the remove control.
        /// </summary>
        [Range(0.01f, 1)]
        public float ColorSelectionDraggedOutRatio = 0.1f;

        /// <summary>
        /// Stays set once the threshold is crossed. It is cleared only when the color selection
        /// stops being controlled.
        /// </summary>
        private bool isColorSelectionDraggedOut;

        public ClothingRemovalView Removal;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Detaches exactly what OnEnable attached. Swapping ColorSelection or Removal while the
        /// component is enabled would leave handlers on the old objects.
        /// </summary>
        public void OnDisable() {
            if (this.ColorSelection != null) {
                this.ColorSelection.OpenStateChanged -= this.OnColorSelectionOpenStateChanged;
                this.ColorSelection.ControlledStateChanged -= this.OnColorSelectionControlledStateChanged;
                this.ColorSelection.BarPositionChanged -= this.OnColorSelectionBarPositionChanged;
            }

            if (this.Removal != null) {
                this.Removal.UserThinksAboutRemovalChanged -= this.OnUserThinksAboutRemovalChanged;
            }
        }

        public void OnEnable() {
            if (this.ColorSelection != null) {
                this.ColorSelection.OpenStateChanged += this.OnColorSelectionOpenStateChanged;
                this.ColorSelection.ControlledStateChanged += this.OnColorSelectionControlledStateChanged;
                this.ColorSelection.BarPositionChanged += this.OnColorSelectionBarPositionChanged;
            }

            if (this.Removal != null) {
                this.Removal.UserThinksAboutRemovalChanged += this.OnUserThinksAboutRemovalChanged;
            }
        }

        #endregion

        #region Methods

        private void OnColorSelectionBarPositionChanged() {
            // Only crossing the threshold updates state. Moving the bar back below it does not
            // re-show removal until the control ends.
            if (this.ColorSelection.BarPositionRatio > this.ColorSelectionDraggedOutRatio) {
                this.isColorSelectionDraggedOut = true;
                this.UpdateRemovalState();
            }
        }

        private void OnColorSelectionControlledStateChanged() {
            bool isControlled = this.ColorSelection.IsControlled;
            // Releasing control ends the drag, so removal may show again if the bar is also
            // closed.
            if (!isControlled) {
                this.isColorSelectionDraggedOut = false;
            }

            this.UpdateRemovalState();
        }

        private void OnColorSelectionOpenStateChanged() {
            this.UpdateRemovalState();
        }

        private void OnUserThinksAboutRemovalChanged() {
            bool thinksAbout = this.Removal.UserThinksAboutRemoval;
            if (this.ColorSelection != null) {
                this.ColorSelection.SetEnabled(!thinksAbout);
            }
        }

        /// <summary>
        /// Only called from ColorSelection event handlers, which are attached only when
        /// ColorSelection is non-null. That makes the unguarded access below rely on this.
        /// </summary>
        private void UpdateRemovalState() {
            if (this.Removal != null) {
                // Removal is shown only when the bar is closed and no drag has passed the
                // threshold.
                bool showRemoval = !this.ColorSelection.IsBarOpen && !this.isColorSelectionDraggedOut;
                this.Removal.SetEnabled(showRemoval);
            }
        }

        #endregion
    }
}
