/*
 * View bound to a CatalogMenuContext; it adds no members of its own.
 */
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.CategorySelection.Views
{
    public class CatalogMenuView : DataContextView<CatalogMenuContext>
    {
    }
}
