/*
 * Sets up the "Errors" scene context. The CameraRig transform is bound under a named key,
 * DesignerErrorSignal is shared across contexts, and DesignerErrorView is paired with
 * DesignerErrorMediator.
 */
using DG.Tweening.Plugins.Options;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;
using Belterex.Catalog.Core.Errors.Signals;
using Belterex.Catalog.Core.Errors.Views;
using Slash.Unity.StrangeIoC.Configs;
using strange.extensions.mediation.api;

namespace Belterex.Catalog.Core.Errors.Configs
{
	public class ErrorsConfig : StrangeConfig
	{
		public const string CameraRigKey = "Errors.CameraRig";

		public Transform CameraRig;

		public ErrorsConfig()
		{
			SceneName = "Errors";
		}

		public override void MapBindings(IInjectionBinder injectionBinder)
		{
			// DesignerErrorMediator injects this by the literal "Errors.CameraRig", so both
			// strings must stay equal or the injection has nothing to resolve.
			injectionBinder.Bind<Transform>().ToName(CameraRigKey).To(CameraRig);
			injectionBinder.Bind<DesignerErrorSignal>().ToSingleton().CrossContext();
		}

		public override void MapBindings(IMediationBinder mediationBinder)
		{
			mediationBinder.BindView<DesignerErrorView>().ToMediator<DesignerErrorMediator>();
		}
	}
}
