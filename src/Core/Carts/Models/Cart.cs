/*
 * Holds the cart state: a list of items and the client's contact data. Both are created empty in
 * the constructor and only the class can replace them.
 */
using System.Collections.Generic;

namespace Belterex.Catalog.Core.Carts.Models {
    public class Cart {

        #region Constructors

        public Cart() {
            this.Items = new List<CartItem>();
            this.ClientData = new ClientData();
        }

        #endregion

        #region Properties

        public ClientData ClientData { get; private set; }
        public List<CartItem> Items { get; private set; }

        #endregion
    }
}
