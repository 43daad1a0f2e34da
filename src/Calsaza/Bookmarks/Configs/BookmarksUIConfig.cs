using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using Slash.Unity.StrangeIoC.Configs;
using Belterex.Catalog.Calsaza.Bookmarks.Signals;
using Belterex.Catalog.Calsaza.Bookmarks.Views;

namespace Belterex.Catalog.Calsaza.Bookmarks.Configs
{
    /// <summary>
    /// Holds UI-related bindings for bookmarks.
    /// </summary>
    public class BookmarksUIConfig : StrangeConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BookmarksUIConfig"/> class.
        /// </summary>
        public BookmarksUIConfig()
        {
            // Scene whose views this config binds.
            this.SceneName = "Bookmarks";
        }

        /// <summary>
        /// Maps injection bindings.
        /// </summary>
        /// <param name="injectionBinder">Injection binder.</param>
        public override void MapBindings(IInjectionBinder injectionBinder)
        {
            // Cross-context singletons so other contexts, such as the bridge, dispatch and receive
            // the same signal instances.
            injectionBinder.Bind<ShowBookmarkSelectionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SetBookmarkToggleButtonVisibilitySignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Maps view bindings.
        /// </summary>
        /// <param name="mediationBinder">Mediation binder.</param>
        public override void MapBindings(IMediationBinder mediationBinder)
        {
            mediationBinder.BindView<BookmarkToggleButtonView>()
                .ToMediator<BookmarkToggleButtonMediator>();
        }
    }
}
