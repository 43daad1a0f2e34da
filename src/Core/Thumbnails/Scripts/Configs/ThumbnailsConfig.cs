/*
 * Wires thumbnail creation. It binds the render texture assigned to this config, one
 * LookThumbnailService rooted at a thumbnails folder under persistent data, and the cross-context
 * CreateLookThumbnailSignal. It then routes that signal to CreateLookThumbnailCommand and pairs
 * the debug view with its mediator.
 */
using System.IO;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using UnityEngine;
using Belterex.Catalog.Core.Thumbnails.Commands;
using Belterex.Catalog.Core.Thumbnails.Diagnostics;
using Belterex.Catalog.Core.Thumbnails.Services;
using Belterex.Catalog.Core.Thumbnails.Signals;

namespace Belterex.Catalog.Core.Thumbnails.Scripts.Configs {
    public class ThumbnailsConfig : StrangeConfig {
        public RenderTexture RenderTexture;

        public override void MapBindings(IInjectionBinder injectionBinder) {
            // Injected into CreateLookThumbnailCommand as the texture it reads pixels from.
            injectionBinder.Bind<RenderTexture>().To(this.RenderTexture);

            string rootPath = Path.Combine(Application.persistentDataPath, "thumbnails");
            // Created here with its path rather than by the injector, so every context receives
            // this one instance.
            var lookThumbnailService = new LookThumbnailService(rootPath);
            injectionBinder.Bind<CreateLookThumbnailSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LookThumbnailService>().To(lookThumbnailService).ToSingleton().CrossContext();
        }

        public override void MapBindings(ICommandBinder commandBinder) {
            commandBinder.Bind<CreateLookThumbnailSignal>().To<CreateLookThumbnailCommand>();
        }

        public override void MapBindings(IMediationBinder mediationBinder) {
            mediationBinder.BindView<LookThumbnailDebugView>().ToMediator<LookThumbnailDebugMediator>();
        }
    }
}
