/*
 * Registers the bookmark services and signals with the injector and wires the request signals to
 * the commands that handle them. Every binding is a singleton marked cross-context, so each
 * context that injects BookmarksService, BookmarkThumbnailService or a bookmark signal shares one
 * instance. A dispatch from any context therefore reaches the commands mapped here. Both
 * SaveBookmarksSignal and BookmarksChangedSignal lead to SaveBookmarksCommand, so dispatching
 * BookmarksChangedSignal after an edit is enough to persist the bookmarks.
 */
using strange.extensions.command.api;
using strange.extensions.injector.api;
using Belterex.Catalog.Core.Bookmarks.Commands;
using Belterex.Catalog.Core.Bookmarks.Services;
using Belterex.Catalog.Core.Bookmarks.Signals;
using Slash.Unity.StrangeIoC.Configs;

namespace Belterex.Catalog.Core.Bookmarks.Configs {
    public class BookmarksModule : StrangeModule {
        public override void MapBindings(IInjectionBinder injectionBinder) {
            // A single shared BookmarksService holds the in-memory bookmark list, so all contexts
            // read and change the same model.
            injectionBinder.Bind<BookmarksService>().ToSingleton().CrossContext();
            injectionBinder.Bind<BookmarkThumbnailService>().ToSingleton().CrossContext();

            // Signals
            injectionBinder.Bind<LoadBookmarksSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SaveBookmarksSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BookmarksChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SaveEditingLookAsBookmarkSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SaveLookAsBookmarkSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SaveClothingAsBookmarkSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SaveBookmarkSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BookmarkAddedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RemoveBookmarkSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BookmarkRemovedSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Each dispatch of a mapped signal runs its command. BookmarkAddedSignal and
        /// BookmarkRemovedSignal have no command mapping in this method, so they only notify their
        /// listeners.
        /// </summary>
        public override void MapBindings(ICommandBinder commandBinder) {
            commandBinder.Bind<SaveBookmarksSignal>().To<SaveBookmarksCommand>();
            commandBinder.Bind<LoadBookmarksSignal>().To<LoadBookmarksCommand>();
            commandBinder.Bind<SaveEditingLookAsBookmarkSignal>().To<SaveEditingLookAsBookmarkCommand>();
            commandBinder.Bind<SaveLookAsBookmarkSignal>().To<SaveLookAsBookmarkCommand>();
            commandBinder.Bind<SaveClothingAsBookmarkSignal>().To<SaveClothingAsBookmarkCommand>();
            commandBinder.Bind<SaveBookmarkSignal>().To<SaveBookmarkCommand>();
            commandBinder.Bind<RemoveBookmarkSignal>().To<RemoveBookmarkCommand>();

            // Signals
            commandBinder.Bind<BookmarksChangedSignal>().To<SaveBookmarksCommand>();
        }
    }
}
