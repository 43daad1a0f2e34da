using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.Filters.Views
{
    /// <summary>
    ///   Context holder for <see cref="FilterMenuContext" />.
    /// </summary>
    public class FilterMenuView : DataContextView<FilterMenuContext>
    {
    }
}
