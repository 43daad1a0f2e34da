using UnityEngine;

namespace Belterex.Catalog.Core.Carts.Models {
    /// <summary>
    /// Model for a cart item.
    /// </summary>
    public class CartItem {

        #region Constructors

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public CartItem() {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The only data a cart item carries.
        /// </summary>
        public string Identifier { get; set; }

        #endregion

    }
}
