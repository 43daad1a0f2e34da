/*
 * Holds the colour bar's width in a bindable float property; the selection view listens for
 * changes to it by the name Width.
 */
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;

namespace Belterex.Catalog.Calsaza.ClothingColorSelection.Views
{
    public class ColorBarContext : Context
    {
        private readonly Property<float> widthProperty = new Property<float>();

        public float Width
        {
            get { return this.widthProperty.Value; }

            set { this.widthProperty.Value = value; }
        }
    }
}
