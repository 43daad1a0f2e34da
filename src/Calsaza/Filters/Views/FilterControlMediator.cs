/*
 * Mediator pairing FilterControlView with FilterControlContext, adding nothing to its base class.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Calsaza.Filters.Views.Settings;

namespace Belterex.Catalog.Calsaza.Filters.Views
{
    public class FilterControlMediator : DataContextMediator<FilterControlView, FilterControlContext>
    {
    }
}
