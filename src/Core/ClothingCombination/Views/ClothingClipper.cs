/*
 * A data provider whose Value is the bound contour clipped by the bound cage. Whenever the
 * bindings update, UpdateValue reads both, clips with ContourClippingUtils.ComputeClipping, stores
 * the result and notifies listeners. Disable publishes the unclipped contour instead.
 */
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Looks.Data;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Views
{
    /// <summary>
    ///   Clips a clothing contour by a given cage.
    /// </summary>
    public class ClothingClipper : DataProvider
    {
        #region Public Properties

        /// <summary>
        /// The cage that the contour is clipped against.
        /// </summary>
        public DataBinding Cage;

        /// <summary>
        /// The contour to clip; it is read again on every update.
        /// </summary>
        public DataBinding Contour;

        /// <summary>
        /// The transform used to place the result's gizmos.
        /// </summary>
        public Transform VisualizationTransform;

        /// <summary>
        /// Null when the bound contour is null or clipping failed.
        /// </summary>
        public override object Value
        {
            get
            {
                return this.value;
            }
        }

        #endregion

        #region Public Methods and Operators

        public override void Deinit()
        {
            base.Deinit();

            this.RemoveBinding(this.Cage);
            this.RemoveBinding(this.Contour);
        }

        /// <summary>
        /// Clipping with a null cage returns the unclipped contour, which becomes the value.
        /// </summary>
        public override void Disable()
        {
            base.Disable();
            this.value = this.UpdateClippings(null);
            this.OnValueChanged();
        }

        public override void Init()
        {
            base.Init();

            this.AddBinding(this.Cage);
            this.AddBinding(this.Contour);
        }

        public void OnDrawGizmosSelected()
        {
            // Draws only after a result exists.
            if (this.value != null)
            {
                Gizmos.color = Color.red;
                this.value.DrawGizmos(this.VisualizationTransform);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Both the cage and the contour are re-read here, so a change to either binding produces a
        /// fresh clipping.
        /// </summary>
        protected override void UpdateValue()
        {
            var cage = this.Cage.GetValue<Cage>();

            this.value = this.UpdateClippings(cage);
            this.OnValueChanged();
        }

        #endregion

        #region Fields

        private ClothingContour value;

        #endregion


        /// <summary>
        /// Shared by UpdateValue and Disable; a null cage returns the contour unclipped.
        /// </summary>
        private ClothingContour UpdateClippings(Cage cage)
        {
            var contour = this.Contour.GetValue<ClothingContour>();
            return ContourClippingUtils.ComputeClipping(contour, cage);
        }
    }
}
