/*
 * Scene component that carries a DesignerContext; DesignerModule binds it to DesignerMediator.
 */
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.Designer.Views
{
    public class DesignerView : DataContextView<DesignerContext>
    {
        #region Constructors

        public DesignerView()
        {

        }

        #endregion
    }
}
