using Slash.Unity.DataBind.StrangeIoC;

namespace Belterex.Catalog.Calsaza.Bookmarks.Views
{
    /// <summary>
    /// View for the bookmark toggle button.
    /// </summary>
    public class BookmarkToggleButtonView : DataContextView<BookmarkToggleButtonContext>
    {
    }
}
