/*
 * Drives the bookmark toggle button by keeping its context's look and bookmark id in step with the
 * look being edited, and by turning a press into removing or saving a bookmark. The id is looked
 * up again in the bookmark collection whenever the editing look is replaced, or a clothing item is
 * added, removed or changes variant, so the button reflects whether the current combination is
 * already bookmarked. Visibility comes from a dedicated signal. Listeners are attached in
 * RegisterContext and detached in UnregisterContext, and every handler reads the mediator's
 * Context, so all of them rely on a registered context.
 */
using strange.extensions.context.api;
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Bookmarks.Services;
using Belterex.Catalog.Core.Bookmarks.Signals;
using Belterex.Catalog.Core.Bookmarks.Utils;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.ClothingVariants.Signals;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Calsaza.Bookmarks.Signals;


namespace Belterex.Catalog.Calsaza.Bookmarks.Views
{
    /// <summary>
    /// Mediator for the bookmark toggle button.
    /// </summary>
    public class BookmarkToggleButtonMediator : DataContextMediator<BookmarkToggleButtonView,
        BookmarkToggleButtonContext>
    {
        [Inject]
        public BookmarksService BookmarksService { get; set; }

        [Inject]
        public ClothingAddedSignal ClothingAddedSignal { get; set; }

        [Inject]
        public ClothingRemovedSignal ClothingRemovedSignal { get; set; }

        [Inject]
        public ClothingSelectionService ClothingSelectionService { get; set; }

        [Inject]
        public ClothingVariantChangedSignal ClothingVariantChangedSignal { get; set; }

        [Inject]
        public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

        [Inject]
        public RemoveBookmarkSignal RemoveBookmarkSignal { get; set; }

        [Inject]
        public SaveLookAsBookmarkSignal SaveLookAsBookmarkSignal { get; set; }

        [Inject]
        public SetBookmarkToggleButtonVisibilitySignal SetBookmarkToggleButtonVisibilitySignal { get; set; }

        protected override void RegisterContext(BookmarkToggleButtonContext context)
        {
            base.RegisterContext(context);

            // The button starts visible; only the visibility signal hides it.
            context.IsVisible = true;

            // The look must be set before the lookup below, which reads it back from the context.
            context.Look = this.ClothingSelectionService.Look;
            // Starts with the bookmark of the current look; updated when the editing look or its
            // clothing changes.
            context.BookmarkId = this.BookmarksService.Bookmarks.FindBookmark(context.Look);
            // Each subscription here has a matching removal in UnregisterContext, and the two
            // lists must be kept in step.
            context.ToggleBookmark += this.OnToggleBookmark;
            this.EditingLookChangedSignal.AddListener(this.OnEditingLookChanged);
            this.ClothingAddedSignal.AddListener(this.OnClothingAdded);
            this.ClothingRemovedSignal.AddListener(this.OnClothingRemoved);
            this.SetBookmarkToggleButtonVisibilitySignal.AddListener(this.OnSetBookmarkToggleButtonVisibility);
            this.ClothingVariantChangedSignal.AddListener(this.OnClothingVariantChanged);
        }

        protected override void UnregisterContext(BookmarkToggleButtonContext context)
        {
            base.UnregisterContext(context);

            context.ToggleBookmark -= this.OnToggleBookmark;
            this.EditingLookChangedSignal.RemoveListener(this.OnEditingLookChanged);
            this.ClothingAddedSignal.RemoveListener(this.OnClothingAdded);
            this.ClothingRemovedSignal.RemoveListener(this.OnClothingRemoved);
            this.SetBookmarkToggleButtonVisibilitySignal.RemoveListener(this.OnSetBookmarkToggleButtonVisibility);
            this.ClothingVariantChangedSignal.RemoveListener(this.OnClothingVariantChanged);
        }

        private void OnClothingAdded(LookContext look, ClothingContext clothing)
        {
            this.OnLookChanged();
        }

        private void OnClothingRemoved(LookContext look, ClothingContext clothing)
        {
            this.OnLookChanged();
        }

        private void OnClothingVariantChanged(ClothingVariantChangedData data)
        {
            this.OnLookChanged();
        }

        private void OnEditingLookChanged(LookContext newLook)
        {
            // The new look replaces the stored one before the lookup, so later clothing events
            // also check the id against it.
            this.Context.Look = newLook;
            this.Context.BookmarkId = this.BookmarksService.Bookmarks.FindBookmark(newLook);
        }

        /// <summary>
        /// Clothing events keep the stored look but may change which bookmark, if any, matches it,
        /// so only the id is looked up again.
        /// </summary>
        private void OnLookChanged()
        {
            this.Context.BookmarkId = this.BookmarksService.Bookmarks.FindBookmark(this.Context.Look);
        }

        private void OnSetBookmarkToggleButtonVisibility(bool isVisible)
        {
            this.Context.IsVisible = isVisible;
        }

        private void OnToggleBookmark()
        {
            // IsLookBookmarked is true only when BookmarkId is greater than zero, so zero stands
            // for "not bookmarked".
            if (this.Context.IsLookBookmarked)
            {
                this.RemoveBookmarkSignal.Dispatch(this.Context.BookmarkId);
                // The id is cleared right after the dispatch, without a new lookup, so the button
                // flips to unbookmarked immediately.
                this.Context.BookmarkId = 0;
            }
            else
            {
                // The id is set only when the callback reports it; until then the button keeps
                // showing the look as not bookmarked.
                this.SaveLookAsBookmarkSignal.Dispatch(new SaveLookAsBookmarkParams
                {
                    Look = this.Context.Look,
                    Callback = bookmarkId => { this.Context.BookmarkId = bookmarkId; }
                });
            }
        }
    }
}
