/*
 * Cart entry context for a piece of clothing, built from the clothing and its cart item. Price is
 * read from the clothing rather than from the cart item, so it follows the clothing's current
 * price. Clothing is set only by the constructor, while Thumbnail is a bindable value the
 * constructor leaves unset and that can be assigned later.
 */
namespace Belterex.Catalog.Calsaza.ShoppingCart.Views
{
    using Slash.Unity.DataBind.Core.Data;
    using Belterex.Catalog.Core.Carts.Models;
    using Belterex.Catalog.Core.Clothings.Contexts;
    using Belterex.Catalog.Calsaza.Application.Data;
    using Context = Slash.Unity.DataBind.Core.Data.Context;

    public class ShoppingCartClothingItemContext : ShoppingCartItemContext
    {
        private readonly Property<RawPicture> thumbnailProperty = new Property<RawPicture>();

        public ShoppingCartClothingItemContext(ClothingContext clothing, CartItem cartItem)
            : base(cartItem)
        {
            this.Clothing = clothing;
        }

        public ClothingContext Clothing { get; private set; }

        public override float Price
        {
            get
            {
                return this.Clothing.Price;
            }
        }

        public RawPicture Thumbnail
        {
            get
            {
                return this.thumbnailProperty.Value;
            }

            set
            {
                this.thumbnailProperty.Value = value;
            }
        }
    }
}
