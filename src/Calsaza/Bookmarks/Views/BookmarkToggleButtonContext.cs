using System;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Foundation.Providers.Checks;
using Slash.Unity.DataBind.Foundation.Providers.Objects;
using Belterex.Catalog.Core.Looks;

namespace Belterex.Catalog.Calsaza.Bookmarks.Views
{
    /// <summary>
    /// Context for the bookmark toggle button.
    /// </summary>
    public class BookmarkToggleButtonContext : Context
    {
        /// <summary>
        /// Notifies that the toggle bookmark button has been pressed.
        /// </summary>
        public event Action ToggleBookmark;

        /// <summary>
        /// Gets or sets the bookmark identifier. When non-zero, it means that the current look is bookmarked with that
        /// identifier.
        /// </summary>
        public int BookmarkId
        {
            get { return this.bookmarkIdProperty.Value; }
            set { this.bookmarkIdProperty.Value = value; }
        }

        /// <summary>
        /// Gets whether the look is currently bookmarked.
        /// </summary>
        public bool IsLookBookmarked
        {
            get { return this.isLookBookmarkedProperty.Value; }
        }

        /// <summary>
        /// Gets or sets whether the button is visible.
        /// </summary>
        public bool IsVisible
        {
            get { return this.isVisibleProperty.Value; }
            set { this.isVisibleProperty.Value = value; }
        }

        /// <summary>
        /// Gets or sets the look the button applies to.
        /// </summary>
        public LookContext Look
        {
            get { return this.lookProperty.Value; }
            set { this.lookProperty.Value = value; }
        }

        /// <summary>
        /// Toggles the bookmark.
        /// </summary>
        public void DoToggleBookmark()
        {
            this.OnToggleBookmark();
        }

        private readonly IDataProvider<bool> isLookBookmarkedProperty;

        private readonly Property<int> bookmarkIdProperty = new Property<int>();

        private readonly Property<bool> isVisibleProperty = new Property<bool>();

        private readonly Property<LookContext> lookProperty = new Property<LookContext>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BookmarkToggleButtonContext"/> class.
        /// </summary>
        public BookmarkToggleButtonContext()
        {
            // Derived rather than stored: the look counts as bookmarked only when BookmarkId is
            // greater than zero, e.g. 5 gives true, 0 or -1 gives false.
            this.isLookBookmarkedProperty = new ComparisonCheck(this.bookmarkIdProperty, new ConstantObject<int>(0),
                ComparisonType.GreaterThan);
        }

        private void OnToggleBookmark()
        {
            // Copied to a local so the null check and call see the same delegate.
            var handler = this.ToggleBookmark;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
