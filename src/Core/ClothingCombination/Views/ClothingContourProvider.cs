/*
 * A data provider that publishes the contour of the first part of the bound clothing that is not a
 * back part. On every binding update it looks the part up again and notifies listeners. The value
 * is null when the clothing, its parts or a front part is missing.
 */
using System.Linq;

using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;

using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.ClothingCombination.Views
{
    /// <summary>
    ///   Provides the contour of the front part of a clothing from given config.
    /// </summary>
    public class ClothingContourProvider : DataProvider
    {
        #region Public Properties

        public DataBinding ClothingConfig;

        public bool UsePuppetSpace;

        public Transform VisualizationTransform;

        public override object Value
        {
            get
            {
                return this.contour;
            }
        }

        #endregion

        #region Public Methods and Operators

        public override void Deinit()
        {
            base.Deinit();

            // Removes the binding that Init added.
            this.RemoveBinding(this.ClothingConfig);
        }

        public override void Init()
        {
            base.Init();

            this.AddBinding(this.ClothingConfig);
        }

        #endregion

        #region Methods

        protected override void UpdateValue()
        {
            this.UpdateContour();
        }

        private void OnDrawGizmosSelected()
        {
            this.contour.DrawGizmos(this.VisualizationTransform);
        }

        private void UpdateContour()
        {
            Clothing clothing = this.ClothingConfig.GetValue<Clothing>();
            if (clothing == null || clothing.Parts == null)
            {
                this.contour = null;
            }
            else
            {
                // When several front parts exist, the order of Parts decides which one is used.
                ClothingPart part = clothing.Parts.FirstOrDefault(clothingPart => clothingPart.IsBack == false);
                // The part's own contour object is published, not a copy, so consumers share it
                // with the clothing data.
                this.contour = part == null ? null : part.Contour;
            }

            // Listeners are notified in every branch, including when the value becomes null or
            // stays the same.
            this.OnValueChanged();
        }

        #endregion

        #region Fields

        private ClothingContour contour;

        #endregion
    }
}
