/*
 * Wraps the client data for an order form; the data is set only by the constructor and raises no
 * change notification.
 */
namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
    using Slash.Unity.DataBind.Core.Data;
    using Belterex.Catalog.Core.Carts.Models;

    public class OrderFormContext : Context
    {
        public OrderFormContext(ClientData clientData)
        {
            this.ClientData = clientData;
        }

        public ClientData ClientData { get; private set; }
    }
}
