using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Calsaza.ProductSelection.Views;

namespace Belterex.Catalog.Calsaza.Bookmarks.Views
{
    /// <summary>
    /// Context for bookmark selection buttons.
    /// </summary>
    public class BookmarkSelectionButtonContext : ProductSelectionButtonContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BookmarkSelectionButtonContext"/> class.
        /// </summary>
        /// <param name="bookmarkId">Bookmark identifier.</param>
        /// <param name="bookmark">Bookmark.</param>
        public BookmarkSelectionButtonContext(int bookmarkId, BookmarkModel bookmark) : base(bookmark)
        {
            // Kept apart from the model so removal can find this button by id alone.
            this.BookmarkId = bookmarkId;
        }

        /// <summary>
        /// Gets the identifier of the bookmark.
        /// </summary>
        public int BookmarkId { get; private set; }
    }
}
