using Belterex.Catalog.Core.Clothings.Contexts;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;

namespace Belterex.Catalog.Core.ClothingCategories.Providers {
    /// <summary>
    /// Provides a boolean value determining if the given clothing is top wear.
    /// </summary>
    public class IsTopWearProvider : DataProvider {

        #region Fields

        /// <summary>
        /// The ClothingContext to check; none gives false.
        /// </summary>
        public DataBinding Clothing;

        #endregion

        #region Properties

        /// <inheritdoc />
        public override object Value {
            get {
                ClothingContext clothingContext = this.Clothing.GetValue<ClothingContext>();
                // The value is read on demand; UpdateValue only signals that it may have changed.
                return clothingContext != null && clothingContext.IsTopWear;
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override void Deinit() {
            base.Deinit();

            // Remove bindings.
            this.RemoveBinding(this.Clothing);
        }

        /// <inheritdoc />
        public override void Init() {
            base.Init();

            // Set bindings.
            this.AddBinding(this.Clothing);
        }

        /// <inheritdoc />
        protected override void UpdateValue() {
            // Any change of the bound clothing is reported as a value change.
            this.OnValueChanged();
        }

        #endregion
    }
}
