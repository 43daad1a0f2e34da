using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Calsaza.LookRenderer.Signals;

namespace Belterex.Catalog.Calsaza.LookRenderer.Views
{
	/// <summary>
	/// Forwards render requests to the view while the context is registered; requests arriving
	/// after unregistering are not received.
	/// </summary>
	public class LookRendererMediator : DataContextMediator<LookRendererView, LookRendererContext>
	{
		#region Properties

		[Inject]
		public RenderLookSignal RenderLookSignal { get; set; }

		#endregion

		#region Methods

		protected override void RegisterContext(LookRendererContext context)
		{
			base.RegisterContext(context);

			this.RenderLookSignal.AddListener(this.OnRenderLook);
		}

		protected override void UnregisterContext(LookRendererContext context)
		{
			base.UnregisterContext(context);

			this.RenderLookSignal.RemoveListener(this.OnRenderLook);
		}

		private void OnRenderLook(RenderLookParams data)
		{
			// Throws if data is null.
			this.View.RenderLook(data.Look, data.TargetTexture);
		}

		#endregion
	}
}
