/*
 * Connects the stored bookmarks to the generic product selection list, under the product type
 * "bookmarks". On a show request it builds one button context per stored bookmark and dispatches
 * them for display. While that product type is the visible one, it keeps the list in step by
 * adding new bookmarks at the front and removing deleted ones by id. Each button's thumbnail is
 * loaded by a coroutine after the button is created, and picking a bookmark turns its clothing
 * identifiers into a look that is dispatched for loading. Listeners are attached in Init and
 * detached in Deinit, so the handlers only run between the two.
 */
using System.Collections;
using System.Linq;
using Slash.Unity.StrangeIoC.Coroutines;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Core.Bookmarks.Models;
using Belterex.Catalog.Core.Bookmarks.Services;
using Belterex.Catalog.Core.Bookmarks.Signals;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Tuck.Models;
using Belterex.Catalog.Calsaza.Application.Data;
using Belterex.Catalog.Calsaza.Bookmarks.Signals;
using Belterex.Catalog.Calsaza.Bookmarks.Views;
using Belterex.Catalog.Calsaza.ProductSelection.Signals;
using Belterex.Catalog.Calsaza.ProductSelection.Views;

namespace Belterex.Catalog.Calsaza.Bookmarks.Bridges
{
    /// <summary>
    /// Bridge between bookmarks and product selection.
    /// </summary>
    public class BookmarksProductSelectionBridge : StrangeBridge
    {
        /// <summary>
        /// Shared key that ties this bridge's buttons to the selection list: it is the product type
        /// sent when showing or adding buttons, and the value compared against when the shown
        /// product type changes.
        /// </summary>
        private const string BookmarkProductType = "bookmarks";

        [Inject]
        public AddProductSelectionButtonSignal AddProductSelectionButtonSignal { get; set; }

        [Inject]
        public BookmarkAddedSignal BookmarkAddedSignal { get; set; }

        [Inject]
        public BookmarkRemovedSignal BookmarkRemovedSignal { get; set; }

        [Inject]
        public BookmarksService BookmarksService { get; set; }

        [Inject]
        public BookmarkThumbnailService BookmarkThumbnailService { get; set; }

        [Inject]
        public ClothingContextService ClothingContextService { get; set; }

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public LoadLookSignal LoadLookSignal { get; set; }

        [Inject]
        public ProductSelectedSignal ProductSelectedSignal { get; set; }

        [Inject]
        public ProductSelectionProductTypeChangedSignal ProductSelectionProductTypeChangedSignal { get; set; }

        [Inject]
        public RemoveProductSelectionButtonSignal RemoveProductSelectionButtonSignal { get; set; }

        [Inject]
        public ShowProductSelectionSignal ShowProductSelectionSignal { get; set; }

        [Inject]
        public ShowBookmarkSelectionSignal ShowBookmarkSelectionSignal { get; set; }

        [Inject]
        public TuckModel TuckModel { get; set; }

        /// <summary>
        /// Is called when the bridge is removed from strange.
        /// </summary>
        protected override void Deinit()
        {
            // Detaches the same five handlers Init attaches; a signal added to Init needs a
            // matching removal here, or its handler stays subscribed after the bridge is removed.
            this.ShowBookmarkSelectionSignal.RemoveListener(this.OnShowBookmarkSelection);
            this.ProductSelectedSignal.RemoveListener(this.OnProductSelected);
            this.BookmarkAddedSignal.RemoveListener(this.OnBookmarkAdded);
            this.BookmarkRemovedSignal.RemoveListener(this.OnBookmarkRemoved);
            this.ProductSelectionProductTypeChangedSignal.RemoveListener(this.OnProductSelectionProductTypeChanged);
        }

        /// <summary>
        /// Is called when the bridge has been added to strange.
        /// </summary>
        protected override void Init()
        {
            this.ShowBookmarkSelectionSignal.AddListener(this.OnShowBookmarkSelection);
            this.ProductSelectedSignal.AddListener(this.OnProductSelected);
            this.BookmarkAddedSignal.AddListener(this.OnBookmarkAdded);
            this.BookmarkRemovedSignal.AddListener(this.OnBookmarkRemoved);
            this.ProductSelectionProductTypeChangedSignal.AddListener(this.OnProductSelectionProductTypeChanged);
        }

        private ProductSelectionButtonContext CreateBookmarkSelectionButtonContext(int bookmarkId,
            BookmarkModel bookmark)
        {
            // The context is returned right away and the coroutine fills in the thumbnail later,
            // so callers get a button that is marked as loading and has no picture yet.
            var buttonContext = new BookmarkSelectionButtonContext(bookmarkId, bookmark);
            this.CoroutineRunner.StartCoroutine(this.LoadBookmarkButtonThumbnail(bookmark, buttonContext));
            return buttonContext;
        }

        private IEnumerator LoadBookmarkButtonThumbnail(BookmarkModel bookmark,
            ProductSelectionButtonContext bookmarkSelectionButtonContext)
        {
            // This method has no yield, so it runs eagerly when called: the loading flag is set
            // before the coroutine starts, and the enumerator handed to the runner is the one the
            // thumbnail service returns.
            bookmarkSelectionButtonContext.IsLoading = true;
            return this.BookmarkThumbnailService.GetThumbnail(bookmark, thumbnail =>
            {
                // A null thumbnail leaves the button without a picture; the loading flag is
                // cleared in either case.
                bookmarkSelectionButtonContext.Thumbnail = thumbnail == null
                    ? null
                    : new RawPicture(thumbnail.Texture, thumbnail.TextureSize);
                bookmarkSelectionButtonContext.IsLoading = false;
            });
        }

        private void OnBookmarkAdded(int bookmarkId, BookmarkModel bookmark)
        {
            // Buttons are only added while bookmarks are the shown product type; otherwise the
            // next show request rebuilds the whole list from the service anyway.
            if (!this.isBookmarkSelectionVisible)
            {
                return;
            }

            // AddFirst puts the new bookmark at the head of the list instead of after the existing
            // buttons.
            this.AddProductSelectionButtonSignal.Dispatch(new AddProductSelectionButtonParams
            {
                ProductType = BookmarkProductType,
                Product = this.CreateBookmarkSelectionButtonContext(bookmarkId, bookmark),
                AddFirst = true
            });
        }

        private void OnBookmarkRemoved(int bookmarkId)
        {
            if (!this.isBookmarkSelectionVisible)
            {
                return;
            }

            // The predicate rejects any context that is not a bookmark button or that carries a
            // different bookmark id.
            this.RemoveProductSelectionButtonSignal.Dispatch(
                context => context is BookmarkSelectionButtonContext bookmarkContext &&
                           bookmarkContext.BookmarkId == bookmarkId);
        }

        private void OnProductSelected(object product)
        {
            // The signal carries a plain object, and anything that is not a BookmarkModel is
            // ignored here.
            if (!(product is BookmarkModel bookmark))
            {
                return;
            }

            // Each stored clothing identifier is mapped to its context through the clothing
            // service, and the tuck flag comes from the tuck model at selection time, not from the
            // bookmark.
            var lookContext = new LookContext(bookmark.Clothings.Select(clothingIdentifier =>
                this.ClothingContextService.GetContext(clothingIdentifier)), this.TuckModel.IsTuckEnabled);
            this.LoadLookSignal.Dispatch(new LoadLookParams
            {
                Look = lookContext
            });
        }

        private void OnProductSelectionProductTypeChanged(string productType)
        {
            // Any other product type marks the bookmark list as hidden, so add and remove events
            // are skipped until bookmarks are shown again.
            this.isBookmarkSelectionVisible = productType == BookmarkProductType;
        }

        private void OnShowBookmarkSelection()
        {
            var bookmarks = this.BookmarksService.Bookmarks.Bookmarks;
            // With no bookmark collection nothing is dispatched, so the selection is not shown at
            // all.
            if (bookmarks == null)
            {
                return;
            }

            // Select is lazy, so the button contexts and their thumbnail coroutines are created
            // only when the receiver enumerates the sequence, and again on every further
            // enumeration.
            var bookmarkButtons = bookmarks.Select(bookmarkPair =>
            {
                var bookmarkId = bookmarkPair.Key;
                var bookmark = bookmarkPair.Value;
                return this.CreateBookmarkSelectionButtonContext(bookmarkId, bookmark);
            });
            this.ShowProductSelectionSignal.Dispatch(new ShowProductSelectionParams
            {
                ProductType = BookmarkProductType,
                Products = bookmarkButtons
            });
        }

        /// <summary>
        /// Set only by the product type handler; it starts false, so add and remove events are
        /// ignored until the bookmark type has been reported.
        /// </summary>
        private bool isBookmarkSelectionVisible;
    }
}
