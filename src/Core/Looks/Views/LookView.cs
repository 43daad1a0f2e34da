/*
 * Unity view bound to a LookContext through the data-bind StrangeIoC base.
 */
using Belterex.Catalog.Core.Looks.Contexts;
using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Core.Looks.Views
{
    public class LookView : DataContextView<LookContext>
    {
    }
}
