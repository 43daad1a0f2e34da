/*
 * Binds the sharing signals as cross-context singletons. It also binds the look render texture and
 * the command settings copied from this module's serialized settings. It then routes
 * ShareEditingLookSignal to ShareEditingLookCommand and ShareNativeSignal to ShareNativeCommand.
 */
using System;
using System.Collections.Generic;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using UnityEngine;
using Belterex.Catalog.Core.Sharing.Commands;
using Belterex.Catalog.Core.Sharing.Facebook;
using Belterex.Catalog.Core.Sharing.Models;

namespace Belterex.Catalog.Core.Sharing.Configs {
	public class SharingModule : StrangeModule {
		[Serializable]
		public class Settings {
			public RenderTexture EditingLookRenderTexture;

			public string ShareSubject = "Catalog Look";

			public string ShareText;

			public string ShareTitle = "Share Your Look";

			public List<Watermark> Watermarks;
		}

		readonly Settings settings;

		public SharingModule(Settings settings) {
			this.settings = settings;
		}

		public override void MapBindings(IInjectionBinder injectionBinder) {
			injectionBinder.Bind<ShareEditingLookSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShareOnFacebookSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShareNativeSignal>().ToSingleton().CrossContext();
			// Binds RenderTexture by type, so any RenderTexture injection resolved through this
			// binder gets the look texture.
			injectionBinder.Bind<RenderTexture>().To(this.settings.EditingLookRenderTexture);
			// The settings object is built once at binding time. Later changes to this module's
			// string fields are therefore not seen by the command, though the Watermarks list
			// itself is shared.
			injectionBinder.Bind<ShareEditingLookCommand.ShareEditingLookSettings>().To(
				new ShareEditingLookCommand.ShareEditingLookSettings {
					Watermarks = this.settings.Watermarks,
					ShareTitle = this.settings.ShareTitle,
					ShareSubject = this.settings.ShareSubject,
					ShareText = this.settings.ShareText
				}
			);
		}

		public override void MapBindings(ICommandBinder commandBinder) {
			commandBinder.Bind<ShareEditingLookSignal>().To<ShareEditingLookCommand>();
			commandBinder.Bind<ShareNativeSignal>().To<ShareNativeCommand>();
		}
	}
}
