/*
 * Connects DesignerErrorSignal to DesignerErrorView: while registered, each dispatched message
 * goes to View.AddError, and the data context receives the injected camera rig when it is
 * registered. The listener is added in OnRegister and removed in OnRemove, so a removed mediator
 * no longer reacts.
 */
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;
using Belterex.Catalog.Core.Errors.Signals;

namespace Belterex.Catalog.Core.Errors.Views
{
	public class DesignerErrorMediator : DataContextMediator<DesignerErrorView, DesignerErrorContext>
	{
		[Inject("Errors.CameraRig")]
		public Transform CameraRig { get; set; }

		[Inject]
		public DesignerErrorSignal DesignerErrorSignal { get; set; }

		public override void OnRegister()
		{
			base.OnRegister();
			this.DesignerErrorSignal.AddListener(OnError);
		}

		public override void OnRemove()
		{
			base.OnRemove();
			this.DesignerErrorSignal.RemoveListener(OnError);
		}

		protected override void RegisterContext(DesignerErrorContext context)
		{
			base.RegisterContext(context);
			context.CameraTransform = CameraRig;
		}

		private void OnError(string error)
		{
			this.View.AddError(error);
		}
	}
}
